/*
 * Wheeled truck that can tow the scene's trailer through its TrailerConnectionSensor. Activation
 * shows the catch control when the scene has a trailer and sets its texture from the sensor's
 * connection state. Catch presses go to the sensor. Deletion informs the sensor first, and
 * onReverse plays or stops a separate reverse sound.
 */
using UnityEngine;

public class Truck : BaseWheeledVehicle {

    public TrailerConnectionSensor sensor;
    public AudioSource reverseAudioSource;

    private bool reverseSoundPlaying;

    /// <summary>
    /// Set when a trailer exists and never cleared afterwards.
    /// </summary>
    private bool needsCatch;

    public override void onAwake() {

    }

    public override void onStart() {

        if(!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
            reverseAudioSource.mute = true;
        }
    }

    public override void onUpdate() {

    }

    public override void onDigitalControllerChanged(float dirX, float dirY) {

    }

    public override void onUpDownControllerChanged(float y) {

    }

    public override void onCatchButtonPressed() {
        sensor.onCatchButtonPressed();
    }

    public override int setSpeed() {
        return 400;
    }

    public override int setMaxTorque() {
        return 10;
    }

    public override int setAcceleration() {
        return 300;
    }

    public override void onActivateVehicle() {

        if (gameScene.getTrailer() != null) {
            needsCatch = true;
        }

        gameScene.displayController(false, false, true, needsCatch);
        gameScene.setCatchControllerTexturePressed(sensor.isConnected());
    }

    public override VehicleType getVehicleType() {
        return VehicleType.TRUCK;
    }

    public override void deleteSelf() {
        // The sensor runs before the base delete, so a coupled trailer is deleted along with the
        // truck.
        sensor.onDeleteTruck();
        base.deleteSelf();
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_TRUCK;
    }

    protected override void onReverse(float direction, float accelerationDirection) {
        // The sound plays only when the product is exactly 1, as with 1 and 1 or -1 and -1. Any
        // other product, such as 0 when not accelerating, stops it.
        if (direction * accelerationDirection == 1) {

            if (!reverseSoundPlaying) {

                reverseAudioSource.Play();
                reverseSoundPlaying = true;
            }
        } else {

            if (reverseSoundPlaying) {

                reverseAudioSource.Stop();
                reverseSoundPlaying = false;
            }
        }
    }
}
