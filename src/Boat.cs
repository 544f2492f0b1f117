using UnityEngine;

/// <summary>
/// Class that defines boat vehicle
/// </summary>
public class Boat : BaseVehicle {


	/// <summary>
	/// These fields hide the base speed values and fix them at 1.
	/// </summary>
	float maxSpeed = 1;
	float acceleration = 1;

	Vector2 tempVelocity = new Vector2 (0, 0);

	public HingeJoint2D armJoint1;
	public HingeJoint2D armJoint2;

	public AudioSource armAudioSource;

	bool armAudioPlaying;

	public Rigidbody2D mainBody;

	JointMotor2D armJoint1Motor;
	JointMotor2D armJoint2Motor;

	float accelerationDirection;

	float initialEnginePitch = 1;

	/// <summary>
	/// Called after Vehicle is set up
	/// </summary>
	public override void onAwake()
	{
		armJoint1Motor = armJoint1.motor;
		armJoint2Motor = armJoint2.motor;
	}

	/// <summary>
	/// Called after every object in the scene is started
	/// </summary>
	public override void onStart()
	{
		if(!GameManager.getInstance.SETTING_SOUND_ENABLED)
		{
			// engineAudioSource exists only with an engine clip; here it must not be null.
			engineAudioSource.mute = true;
			armAudioSource.mute = true;
			// The start pitch is read only when sound is disabled; otherwise it stays 1.
			this.initialEnginePitch = engineAudioSource.pitch;
		}
	}

	/// <summary>
	/// Called every frame
	/// </summary>
	public override void onUpdate()
	{
		handleEngineSound ();
	}

	/// <summary>
	/// Speed is updated in FixedUpdate, so deltaTime there is the fixed step.
	/// </summary>
	public void FixedUpdate()
	{
		handleAcceleration ();
	}

	private void handleAcceleration()
	{
		if (accelerationDirection != 0) {
			if (accelerationDirection == -1) {
				if (currentSpeed > -maxSpeed) {
					currentSpeed -= acceleration * Time.deltaTime;
				}
			} else {
				if (currentSpeed < maxSpeed) {
					currentSpeed += acceleration * Time.deltaTime;
				}
			}
		} else {
			if (currentSpeed > 0) {
				currentSpeed = Mathf.Max (0, currentSpeed - acceleration * Time.deltaTime);
			} else {
				currentSpeed = Mathf.Min (0, currentSpeed + acceleration * Time.deltaTime);
			}
		}
		// Speed is negated, so a positive speed moves the hull left; velocity y is always set to
		// 0.
		tempVelocity.x = currentSpeed*-1;
		mainBody.velocity = tempVelocity;
	}

	/// <summary>
	/// Called when direction controller (front/back) has changed
	/// </summary>
	public override void onDigitalControllerChanged (float dirX,float dirY)
	{
		armJoint1Motor.motorSpeed = dirY * 40;
		armJoint1Motor.maxMotorTorque = 40;
		armJoint1.motor = armJoint1Motor;

		// The second arm uses the negated horizontal input, at 40 per unit of input.
		armJoint2Motor.motorSpeed = -dirX * 40;
		armJoint2Motor.maxMotorTorque = 40;
		armJoint2.motor = armJoint2Motor;

		// Arm sound plays only while some arm input is held.
		if (dirX == 0 && dirY == 0) {
			if (armAudioPlaying) {
				armAudioSource.Stop ();
				armAudioPlaying = false;
			}
		} else {
			if (!armAudioPlaying) {
				armAudioSource.Play ();
				armAudioPlaying = true;
			}
		}
	}

	/// <summary>
	/// Called when up/down controller (front/back) has changed
	/// </summary>
	public override void onUpDownControllerChanged(float y)
	{
	}

	/// <summary>
	/// Method from BaseVehicle used in order to configure UI scene on this vehicle
	/// </summary>
	public override void onActivateVehicle()
	{
		// The four flags set which on-screen controls show for the boat.
		gameScene.displayController(true,false,true,false);
	}

	/// <summary>
	/// Accelerate towards given direction
	/// </summary>
	/// <param name="direction">-1 = back, 1 = front</param>
	public override void accelerate(float accelerateDirection)
	{
		accelerationDirection = accelerateDirection;
	}

	/// <summary>
	/// Set acceleration direction to 0
	/// </summary>
	public override void stop()
	{
		accelerationDirection = 0;
	}
		
	/// <summary>
	/// Gets the type of the vehicle
	/// </summary>
	/// <returns>Vehicle type</returns>
	public override VehicleType getVehicleType()
	{
		return VehicleType.BOAT;
	}

	/// <summary>
	/// Gets the driving tutorial message.
	/// </summary>
	/// <returns>The driving tutorial message.</returns>
	public override string getDriveVehicleString()
	{
		return GameManager.getInstance.getTextLoader().VEHICLE_BOAT;
	}

	/// <summary>
	/// Called when player quits driving this vehicle
	/// </summary>
	public override void onDeactivateVehicle()
	{
		base.onDeactivateVehicle ();

		// Motor speed 0 with torque 40 holds both arms in place.
		armJoint1Motor.motorSpeed = 0;
		armJoint1Motor.maxMotorTorque = 40;
		armJoint1.motor = armJoint1Motor;

		armJoint2Motor.motorSpeed = 0;
		armJoint2Motor.maxMotorTorque = 40;
		armJoint2.motor = armJoint2Motor;

		if (armAudioPlaying) {
			armAudioSource.Stop ();
			armAudioPlaying = false;
		}

	}

	private void handleEngineSound()
	{
		if (engineAudioSource != null) {
			engineAudioSource.pitch = getEngineSoundPitch ();
		}
	}


	private float getEngineSoundPitch()
	{
		return initialEnginePitch + (Mathf.Abs(currentSpeed))/maxSpeed;
	}
}
