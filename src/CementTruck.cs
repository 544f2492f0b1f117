/*
 * Wheeled vehicle whose cement flow follows the catch button. Pressing mode is switched on when
 * the vehicle is activated, so emission is on while the button is held and off on release.
 * Emission starts off at wake and is forced off, with pressing mode cleared, on deactivation.
 */
using UnityEngine;

public class CementTruck : BaseWheeledVehicle {

    public ParticleSystem cementParticles;

    private bool audioPlaying;

    public override void onAwake() {
        setCementParicleEnabled(false);
    }

    public override void onStart() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
        }
    }

    public override void onUpdate() { }

    public override void onDigitalControllerChanged(float dirX, float dirY) { }

    public override void onUpDownControllerChanged(float y) { }

    override public void onCatchButtonPressed()
    {
        setCementParicleEnabled(true);
    }

    override public void onCatchButtonUp()
    {
        setCementParicleEnabled(false);
    }

    private void setCementParicleEnabled(bool enabled) {
        // The emission module is a struct handle onto the particle system, so setting enabled on
        // the local copy still changes the system.
        var emission = cementParticles.emission;
        emission.enabled = enabled;
    }

    public override int setSpeed() {
        return 450;
    }

    public override int setMaxTorque() {
        return 100;
    }

    public override int setAcceleration() {
        return 300;
    }

    override public void onActivateVehicle() {
        gameScene.displayController(false, false, true, true);
        gameScene.catchControllerSetPressingMode(true);
    }

    override public void onDeactivateVehicle() {
        base.onDeactivateVehicle();
        // Clearing pressing mode returns the shared catch button to single-press behaviour.
        gameScene.catchControllerSetPressingMode(false);
        setCementParicleEnabled(false);   
    }

    public override VehicleType getVehicleType() {
        return VehicleType.CEMENT_TRUCK;
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_CEMENT_TRUCK;
    }
}
