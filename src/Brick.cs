/*
 * Breakable brick that reacts to physics hits from objects tagged "ball" or "drill". A hard ball
 * hit cracks it and a second destroys it, while drill hits wear down a point counter. Destroying
 * it hides the sprite, removes the collider and shows a debris object, and isDestroyed exposes
 * that state. A grey pulse can be started and stopped from outside, with Update restarting the
 * coroutine each time a cycle ends.
 */
using System.Collections;
using UnityEngine;

public class Brick : MonoBehaviour {

    public SpriteRenderer spriteRenderer;
    public BoxCollider2D boxCollider;
    public Sprite brickDamaged;
    public AudioSource hitAudioSource;
    public AudioSource destroyAudioSource;
    public GameObject brickAnimation;

    private bool damaged;
    private bool destroyed;

    private readonly Color animationColor = new Color(0.667f, 0.667f, 0.667f);
    private bool runLoopingAnimation;
    private bool animationFinished;
    private Coroutine animationCoroutine;

    /// <summary>
    /// Drill wear counter, lowered by 100 on each fast drill hit. The switch reads it before the
    /// decrement, so from 1000 the 6th hit sees 500 and cracks the brick, and the 11th hit sees 0
    /// and destroys it.
    /// </summary>
    private int damagePoints = 1000;

    void Start() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            hitAudioSource.mute = true;
            destroyAudioSource.mute = true;
        }
    }

    private void Update() {
        runAnimation();
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.CompareTag("ball")) {
            float velocity = coll.relativeVelocity.magnitude;
            // Contacts slower than 1 are ignored. From 1 up to 3 only the hit sound plays, and 3
            // or more cracks or destroys the brick.
            if (velocity < 1f) {
                return;
            }
            if (velocity >=3f) {

                if (!damaged) {
                    
                    damageBrick();
                }
                else {

                    destroyBrick();
                }
            }
            else {
                hitAudioSource.Play();
            }
        }
        else if (coll.gameObject.CompareTag("drill")) {
            float velocity = coll.relativeVelocity.magnitude;
            if (velocity < 1f) {
                return;
            }
            if (velocity > 2f) {
                switch(damagePoints) {
                    case 0:
                        destroyBrick();
                        break;

                    case 500:
                        if (!damaged) {
                            damageBrick();
                        }
                        break;
                }

                damagePoints -= 100;
            }
            else {

                hitAudioSource.Play();
            }
        }
    }

    public void startLoopingAnimation() {
        this.runLoopingAnimation = true;
        animationCoroutine = StartCoroutine(loopingAnimation());
    }

    public void stopLoopingAnimation() {
        this.runLoopingAnimation = false;
        if (animationCoroutine != null) {
            StopCoroutine(animationCoroutine);
            animationCoroutine = null;
        }
        spriteRenderer.color = Color.white;
    }

    private void damageBrick() {
        this.spriteRenderer.sprite = brickDamaged;
        damaged = true;
        hitAudioSource.Play();
    }

    private void destroyBrick() {
        this.spriteRenderer.enabled = false;
        Destroy(boxCollider);
        destroyAudioSource.Play();
        brickAnimation.SetActive(true);
        this.destroyed = true;
    }

    public bool isDestroyed() {
        return this.destroyed;
    }

    private void runAnimation() {
        // animationFinished starts false, so this only restarts once a first run started by
        // startLoopingAnimation has ended. The coroutine sets it false again before its first
        // yield, so only one restart happens per cycle.
        if (runLoopingAnimation && animationFinished) {
            animationCoroutine = StartCoroutine(loopingAnimation());
        }
    }

    /// <summary>
    /// One pulse is five steps of 0.2 fading white to grey and five fading back, with 0.02 s waits,
    /// about 0.2 s in all.
    /// </summary>
    IEnumerator loopingAnimation() {
        animationFinished = false;
        float progress = 0f;
        float increment = 0.2f;
        while (progress < 1f) {
            spriteRenderer.color = Color.Lerp(Color.white, animationColor, progress);
            progress += increment;
            yield return new WaitForSeconds(.02f);
        }

        progress = 0f;
        while (progress < 1f) {
            spriteRenderer.color = Color.Lerp(animationColor, Color.white, progress);
            progress += increment;
            yield return new WaitForSeconds(.02f);
        }
        animationFinished = true;
    }
}
