/*
 * Barrel whose explosion removes its health bar, animator, body and collider and hides its sprite.
 * It then shows the explosion, plays its sound, shakes the camera and lets vehicles react to
 * losing it as an attachment. Finally it fails the level and disables this component.
 */
using UnityEngine;

public class OilBarrel : DamageableObject
{
	protected override void explode()
	{
		Destroy(healthBar.gameObject);
		Destroy(damageAnimator);
		Destroy(body);
		Destroy(mainCollider);
		spriteRenderer.enabled = false;
        explosion.SetActive(true);
		audioSource.Play();              
		gameScene.getSmoothCamera2D().shake(0.3f, 0.1f);
		gameScene.checkVehiclesAfterAttachementDestroyed(gameObject.GetInstanceID());
        gameScene.handleLevelFailed();
        this.enabled = false;
    }
}
