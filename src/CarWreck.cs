/*
 * Damageable wreck whose explosion strips the body and both wheels of their joints, rigidbodies
 * and colliders, hides their sprites and plays the explosion. It then shakes the camera, tells the
 * scene to recheck vehicles attached to this object by instance ID, reports the level as failed
 * and disables the component.
 */
using UnityEngine;

public class CarWreck : DamageableObject {

    public WheelJoint2D wheel1Joint;
    public WheelJoint2D wheel2Joint;

    public Rigidbody2D wheel1Body;
    public Rigidbody2D wheel2Body;

    public SpriteRenderer wheel1Renderer;
    public SpriteRenderer wheel2Renderer;

    public CircleCollider2D wheel1Collider;
    public CircleCollider2D wheel2Collider;

    protected override void explode() {
        Destroy(healthBar.gameObject);
        Destroy(this.damageAnimator);

        Destroy(this.wheel1Joint);
        Destroy(this.wheel2Joint);

        Destroy(this.wheel1Body);
        Destroy(this.wheel2Body);

        Destroy(this.wheel1Collider);
        Destroy(this.wheel2Collider);

        Destroy(body);
        Destroy(mainCollider);

        spriteRenderer.enabled = false;
        wheel1Renderer.enabled = false;
        wheel2Renderer.enabled = false;

        explosion.SetActive(true);
        audioSource.Play();
        gameScene.getSmoothCamera2D().shake(0.3f, 0.1f);
        gameScene.checkVehiclesAfterAttachementDestroyed(gameObject.GetInstanceID());
        gameScene.handleLevelFailed();
        this.enabled = false;
    } 
}
