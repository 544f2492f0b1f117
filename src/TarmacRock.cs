/*
 * A rock that shrinks while a moving roller stays in contact with it, and is disabled once it is
 * small enough. The collision callbacks set applyDamage, and Update then adds to secondsElapsed
 * and narrows the x scale from it. At 0.1 or less, destroyRock stops the color animation, plays
 * the sound, hides the sprite and removes the body and collider. A coroutine pulses the sprite
 * color and is restarted from Update while looping is on.
 */
using System.Collections;
using UnityEngine;

public class TarmacRock : MonoBehaviour {
    public AudioSource audioSource;
    public SpriteRenderer spriteRenderer;
    public Rigidbody2D body;
    public PolygonCollider2D rockCollider;

    private readonly Color animationColor = new Color(0.667f, 0.667f, 0.667f);

    private Vector3 scale = new Vector3(0.4f, 0.3f, 1f);
    private Roller roller;
    private bool applyDamage;
    private bool destroyed;
    private float secondsElapsed;
    private bool runLoopingAnimation;
    private bool animationFinished;
    private Coroutine animationCoroutine;

    private void Start() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            audioSource.mute = true;
        }

        roller = GameReferencesManager.getInstance.getRoller();
    }

    private void Update() {
        // Once destroyed, the component stays idle; the GameObject itself is not destroyed.
        if (destroyed) {
            return;
        }

        runAnimation();

        if (applyDamage) {
            secondsElapsed += Time.deltaTime;
            // secondsElapsed is not reset between contacts. The x scale is 0.4 at 0 s and 0.2 at 1
            // s, and reaches 0.1 after 1.5 s of total contact, which triggers destroyRock.
            var scaleX = -0.2f * secondsElapsed + 0.4f;

            if (scaleX <= 0.1f) {
                destroyRock();
            }
            else {
                scaleRock(scaleX);
            }
        }
    }

    private void OnCollisionStay2D(Collision2D coll) {
        if (coll.gameObject.CompareTag("roll")) {
            // This runs again on every physics step while touching, so stopping the roller pauses
            // shrinking and moving again resumes it.
            applyDamage = roller.isMoving();
        }
    }

    private void runAnimation() {
        // animationFinished is false until a pass completes. If the animation is stopped mid-pass,
        // it stays false, so only startLoopingAnimation can begin a new pass.
        if (runLoopingAnimation && animationFinished) {
            animationCoroutine = StartCoroutine(loopingAnimation());
        }
    }

    private void OnCollisionExit2D(Collision2D coll) {
        if (coll.gameObject.CompareTag("roll")) {
            applyDamage = false;
        }
    }

    public void startLoopingAnimation() {
        runLoopingAnimation = true;
        animationCoroutine = StartCoroutine(loopingAnimation());
    }

    public void stopLoopingAnimation() {
        runLoopingAnimation = false;
        if (animationCoroutine != null) {
            StopCoroutine(animationCoroutine);
            animationCoroutine = null;
        }
        spriteRenderer.color = Color.white;
    }

    private void scaleRock(float scaleX) {
        scale.x = scaleX;
        transform.localScale = scale;
    }

    private void destroyRock() {
        stopLoopingAnimation();
        audioSource.Play();
        spriteRenderer.enabled = false;
        Destroy(body);
        Destroy(rockCollider);
        destroyed = true;
    }

    /// <summary>
    /// One pass fades the color to grey and back, moving progress by just under 0.2 after each 0.02
    /// s wait.
    /// </summary>
    private IEnumerator loopingAnimation() {
        animationFinished = false;

        var progress = 0.0f;
        var increment = 0.19999999f;
        while (progress < 1.0f) {
            spriteRenderer.color = Color.Lerp(Color.white, animationColor, progress);
            progress += increment;
            yield return new WaitForSeconds(0.02f);
        }

        progress = 0.0f;
        while (progress < 1.0f) {
            spriteRenderer.color = Color.Lerp(animationColor, Color.white, progress);
            progress += increment;
            yield return new WaitForSeconds(0.02f);
        }

        animationFinished = true;
    }

    public bool isDestroyed() {
        return destroyed;
    }
}
