/*
 * Makes a camera follow a target with damped motion, keeps it inside a rectangle and can add a
 * short random shake. The owner calls OnStart once, then SetChaseTarget and SetBounds, then
 * OnUpdate every frame; OnUpdate reads chaseTarget without a null check, so calling it before
 * SetChaseTarget throws. Each OnUpdate first applies any shake offset to the camera. It then
 * SmoothDamps from that position toward the clamped follow point, and velocity carries over
 * between frames.
 */
#region

using UnityEngine;

#endregion

public class SmoothCamera2D {
    private const float dampTime = 0.15f;
    private readonly Camera camera;
    private readonly float initialX;
    private Transform chaseTarget;

    private float duration = 0.3f;
    private float elapsed;
    private float magnitude = 0.1f;

    private Vector3 originalCamPos;
    private bool shaking;
    private Vector3 velocity = Vector3.zero;

    public SmoothCamera2D(Camera camera) {
        this.camera = camera;
        // This is the left clamp for the camera centre, so the view's left edge stops at x = -6.4.
        // For example, a half-width of 6.4 gives initialX = 0.
        initialX = -6.4f + GameManager.getInstance.screenHalfWidth;
    }

    public void OnStart() {
        camera.transform.position = new Vector3(0, 0, -10);
    }

    public void OnUpdate() {
        var point = camera.WorldToViewportPoint(chaseTarget.position);
        // delta is the distance from the world point under the viewport centre, taken at the
        // target's depth, to the target. Adding delta to the camera position gives the position
        // that centres the target.
        var delta = chaseTarget.position -
                    camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
        var destination = camera.transform.position + delta;

        if (shaking) {
            originalCamPos = camera.transform.position;
            elapsed += Time.deltaTime;
            if (elapsed < duration) {
                var percentComplete = elapsed / duration;
                // damper stays at 1 for the first 75% of the duration and then falls linearly to
                // 0. For example, with duration 0.3 and elapsed 0.27, 4 * 0.9 - 3 = 0.6, so damper
                // is 0.4.
                var damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

                var x = Random.value * 2.0f - 1.0f;
                var y = Random.value * 2.0f - 1.0f;
                x *= magnitude * damper;
                y *= magnitude * damper;
                camera.transform.position = new Vector3(Mathf.Clamp(originalCamPos.x + x, initialX, boundX),
                                                        Mathf.Clamp(originalCamPos.y + y, 0, boundY),
                                                        originalCamPos.z);
            }
            else {
                // When time runs out, the camera snaps back to the position read at the start of
                // this frame.
                camera.transform.position = originalCamPos;
                elapsed = 0;
                shaking = false;
            }
        }

        // boundX and boundY stay 0 until SetBounds is called.
        var destX = Mathf.Clamp(destination.x, initialX, boundX);
        var destY = Mathf.Clamp(destination.y, 0, boundY);
        destination = new Vector3(destX, destY, destination.z);

        camera.transform.position = Vector3.SmoothDamp(camera.transform.position,
                                                       destination,
                                                       ref velocity,
                                                       dampTime);
    }

    public void SetChaseTarget(Transform target) {
        chaseTarget = target;
    }

    /// <summary>
    /// Setting elapsed to 0 means a new call replaces any shake already running with the new
    /// duration and magnitude.
    /// </summary>
    public void shake(float d, float m) {
        duration = d;
        magnitude = m;
        elapsed = 0;
        shaking = true;
    }

    public void StopShake() {
        shaking = false;
    }

    public void SetDirectPosition(Vector3 vector) {
        var wantedPosition = vector;
        wantedPosition.z = camera.transform.position.z;
        camera.transform.position = wantedPosition;
    }

    private float boundX;
    private float boundY;

    public void SetBounds(float x, float y) {
        // Stores the largest allowed camera centre, so the view's right or top edge stops at x or
        // y. For example, x = 40 with a half-width of 6.4 gives 33.6.
        boundX = x - GameManager.getInstance.screenHalfWidth;
        boundY = y - GameManager.getInstance.screenHalfHeight;
    }
}
