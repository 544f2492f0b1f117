/*
 * Trigger on a truck that couples or uncouples the scene's trailer with a hinge joint. The enter
 * and exit callbacks set canBeConnected while a collider tagged trailer overlaps. A catch press
 * disconnects if the trailer reports itself connected; otherwise it connects only when
 * canBeConnected is set. Connecting adds a HingeJoint2D to the truck's main object and
 * disconnecting destroys it; both update the catch button texture, notify the trailer and play the
 * sound.
 */
using UnityEngine;

public class TrailerConnectionSensor : MonoBehaviour {

    public BaseVehicle truck;
    public AudioSource audioSource;

    private bool canBeConnected;

    private GameScene gameScene;
    private BaseTrailer trailer;
    private HingeJoint2D trailerJoint;
    private bool connected;

    private void Start() {

        if(!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            audioSource.mute = true;
        }

        gameScene = truck.getGameScene();
        if(gameScene != null) {
            // trailer is fetched only when a scene exists; the catch and delete handlers then use
            // it directly.
            trailer = gameScene.getTrailer();
        }
    }

    private void OnTriggerEnter2D(Collider2D coll) {

        if (coll.gameObject.CompareTag("trailer")) {

            canBeConnected = true;
        }
    }

    private void OnTriggerExit2D(Collider2D coll) {

        if (coll.gameObject.CompareTag("trailer")) {

            canBeConnected = false;
        }
    }

    public void onCatchButtonPressed() {
        // The trailer's own state picks the branch, not this sensor's connected flag.
        if(trailer.isConnected()) {
            disconnectTrailer();
        } else {
            if(canBeConnected) {
                connectTrailer();
            }
        }
    }

    private void connectTrailer() {

        trailerJoint = truck.getMainGameObject().AddComponent<HingeJoint2D>();
        trailerJoint.connectedBody = trailer.getMainBody();
        // The truck side anchors at the sensor's local position and the trailer side at the
        // trailer's sensor point, so the bodies pivot about those points.
        trailerJoint.anchor = transform.localPosition;
        trailerJoint.connectedAnchor = trailer.getSensorLocalPos();
        connected = true;

        gameScene.setCatchControllerTexturePressed(true);
        trailer.onTrailerConnedted();

        audioSource.Play();
    }

    private void disconnectTrailer() {
        // Destroy takes effect at the end of the frame, but the reference is cleared at once.
        Destroy(trailerJoint);
        trailerJoint = null;
        connected = false;

        gameScene.setCatchControllerTexturePressed(false);
        trailer.onTrailerDisconnected();

        audioSource.Play();
    }

    public bool isConnected() {
        return connected;
    }

    public void onDeleteTruck() {
        if(connected) { // Delete trailer too
            trailer.deleteSelf();
        }
    }
}
