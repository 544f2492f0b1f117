using UnityEngine;


/// <summary>
/// Base class for vehicles with wheels
/// </summary>
public abstract class BaseWheeledVehicle : BaseVehicle {

	public  WheelJoint2D wheel1;

	public  WheelJoint2D wheel2;

	private JointMotor2D jointMotor1;

	private JointMotor2D jointMotor2;


	private float accelerationDirection;

	protected float maxSpeed;
	protected float acceleration;

	/// <summary>
	/// Called in order to setup vehicle acceleration
	/// </summary>
	public abstract int setAcceleration ();

	/// <summary>
	/// Called in order to setup vehicles max speed
	/// </summary>
	/// <returns></returns>
	public abstract int setSpeed ();

	/// <summary>
	/// Called in order to setup max torque applied to vehicle wheels
	/// </summary>
	public abstract int setMaxTorque ();


	private float initialEnginePitch;


	/// <summary>
	/// Replaces BaseVehicle.Awake, so the engine audio is made here and the start pitch recorded.
	/// </summary>
	private void Awake()
	{
		jointMotor1 = wheel1.motor;
		jointMotor2 = wheel2.motor;

		maxSpeed = setSpeed ();
		acceleration = setAcceleration ();

		createEngineAudio ();

		// JointMotor2D is a struct, so the changed copy must be assigned back to the joint.
		jointMotor1.maxMotorTorque = setMaxTorque();
		wheel1.motor = jointMotor1;

		jointMotor2.maxMotorTorque = setMaxTorque();
		wheel2.motor = jointMotor2;

		onAwake ();
	}


	private void Update()
	{
		handleAcceleration ();
		handleEngineSound ();

		onUpdate ();
	}

	private void createEngineAudio()
	{
		if (engineAudioClip != null) {
			engineAudioSource = gameObject.AddComponent<AudioSource> ();
			engineAudioSource.clip = engineAudioClip;
			engineAudioSource.playOnAwake = false;
			engineAudioSource.loop = true;
			initialEnginePitch = engineAudioSource.pitch;
		}
	}

	protected void handleAcceleration()
	{
		// Speed changes by acceleration times deltaTime per frame; idle speed slides to zero and
		// rests there.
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
		// Called before the motors are set so subclasses can react to a reverse first.
		onReverse (direction, accelerationDirection);
		applyAcceleration ();
	}

	protected virtual void applyAcceleration()
	{
		jointMotor1.motorSpeed = currentSpeed;
		wheel1.motor = jointMotor1;

		jointMotor2.motorSpeed = currentSpeed;
		wheel2.motor = jointMotor2;
	}

	protected void handleEngineSound()
	{
		if (engineAudioSource != null) {
			engineAudioSource.pitch = getEngineSoundPitch ();
		}
	}

	public override void accelerate(float accelerateDirection)
	{
		accelerationDirection = accelerateDirection;
	}

	public override void stop ()
	{
		accelerationDirection = 0;
	}

	/// <summary>
	/// Determines whether this instance is moving.
	/// </summary>
	/// <returns><c>true</c> if this instance is moving; otherwise, <c>false</c>.</returns>
	public bool isMoving()
	{
		if (accelerationDirection == 0) {
			return false;
		}
		return true;
	}

	private float getEngineSoundPitch()
	{
		// Pitch rises by up to 1 at top speed; maxSpeed of 0 divides by zero.
		return initialEnginePitch + (Mathf.Abs(currentSpeed))/maxSpeed;
	}


	protected virtual void onReverse (float direction, float accelerationDirection)
	{
		
	}
}
