using UnityEngine;
/// <summary>
/// Base class for game vehicles
/// </summary>
public abstract class BaseVehicle : MonoBehaviour {


	public Transform chaseTarget;

	public AudioClip engineAudioClip;

	protected int activeObjectivesCount;

	protected GameScene gameScene;

	protected int direction;


	protected int vehicleID;

	protected bool active;


	protected float currentSpeed;


	protected AudioSource engineAudioSource;


	private void Awake()
	{
		// Subclasses that declare their own Awake hide this one and must create audio themselves.
		createEngineAudio ();
		onAwake ();
	}

	/// <summary>
	/// Called after Vehicle is set up
	/// </summary>
	public abstract void onAwake ();

	private void Start()
	{
		onStart ();
	}
	/// <summary>
	/// Called after every object in the scene is started
	/// </summary>
	public abstract void onStart ();

	private void Update()
	{
		onUpdate ();
	}

	/// <summary>
	/// Called every frame
	/// </summary>
	public abstract void onUpdate();

	/// <summary>
	/// Called when direction controller (front/back) has changed
	/// </summary>
	public abstract void onDigitalControllerChanged (float x,float y);

	/// <summary>
	/// Called when up/down controller (front/back) has changed
	/// </summary>
	public abstract void onUpDownControllerChanged (float y);
	/// <summary>
	/// Called when player starts driving this vehicle
	/// </summary>
	public abstract void onActivateVehicle();

	/// <summary>
	/// Accelerate towards given direction
	/// </summary>
	/// <param name="direction">-1 = back, 1 = front</param>
	public abstract void accelerate(float direction);

	/// <summary>
	/// Set acceleration direction to 0
	/// </summary>
	public abstract void stop();

	/// <summary>
	/// Empty by default; subclasses may override.
	/// </summary>
	public virtual void stopLine()
	{}

	/// <summary>
	/// Method called by NPC chaser in order to track player
	/// </summary>
	/// <returns>The chase target.</returns>
	public Transform getChaseTarget()
	{
		return chaseTarget;
	}

	/// <summary>
	/// Sets game scene
	/// </summary>
	/// <param name="gameScene">Game scene.</param>
	public void passGameScene(GameScene gameScene)
	{
		this.gameScene = gameScene;
	}

	/// <summary>
	/// Sets the direction of vehicle
	/// </summary>
	/// <param name="direction">1 = towards right, -1 = towards left</param>
	public void setDirection(int direction)
	{
		this.direction = direction;
	}

	/// <summary>
	/// Gets the type of the vehicle
	/// </summary>
	/// <returns>Vehicle type</returns>
	public abstract VehicleType getVehicleType();

	/// <summary>
	/// Gets the driving tutorial message.
	/// </summary>
	/// <returns>The driving tutorial message.</returns>
	public abstract string getDriveVehicleString();

	/// <summary>
	/// Gets the game scene.
	/// </summary>
	/// <returns>Game scene</returns>
	public GameScene getGameScene()
	{
		return gameScene;
	}

	/// <summary>
	/// Gets the main game object.
	/// </summary>
	/// <returns>Main game object</returns>
	public GameObject getMainGameObject()
	{
		return gameObject;
	}

	/// <summary>
	/// Gets the main game objects transform
	/// </summary>
	/// <returns>Main game objects tranform</returns>
	public Transform getMainTransform()
	{
		return gameObject.transform;
	}

	/// <summary>
	/// Determines whether this instance is active
	/// </summary>
	/// <returns><c>true</c> if this instance is active; otherwise, <c>false</c>.</returns>
	public bool isActive()
	{
		return active;
	}

	/// <summary>
	/// Sets active
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void setActive(bool active)
	{
		this.active = active;
	}

	/// <summary>
	/// Gets the current speed.
	/// </summary>
	/// <returns>Current speed</returns>
	public float getCurrentSpeed()
	{
		return currentSpeed;
	}


	/// <summary>
	/// Gets the vehicle I.
	/// </summary>
	/// <returns>Vehicle id</returns>
	public int getVehicleID()
	{
		return vehicleID;
	}

	/// <summary>
	/// Sets the vehicle id.
	/// </summary>
	/// <param name="vehicleID">Vehicle I.</param>
	public void setVehicleID(int vehicleID)
	{
		this.vehicleID = vehicleID;
	}

	/// <summary>
	/// Sets engine sound enabled
	/// </summary>
	/// <param name="soundEnabled">If set to <c>true</c> sound enabled.</param>
	public void setEngineSoundEnabled(bool soundEnabled)
	{
		if (engineAudioSource != null) {
			if (soundEnabled) {
				engineAudioSource.Play ();
			} else {
				engineAudioSource.Stop ();
			}
		}
	}

	/// <summary>
	/// Called when vehicle is destroyed
	/// </summary>
	/// <param name="explodedObjectID">Exploded object ID.</param>
	public virtual void onObjectDestroyed(int explodedObjectID)
	{}

	/// <summary>
	/// Called when vehicle is activated
	/// </summary>
	public virtual void onVehicleActivated()
	{
		onActivateVehicle ();
		if (engineAudioSource != null) {
			if (!engineAudioSource.isPlaying) {
				// Volume is set only when the engine sound is not already playing.
				engineAudioSource.volume = 0.6f;
				engineAudioSource.Play ();
			}
		}
	}

	/// <summary>
	/// Called when vehicle is deactivated
	/// </summary>
	public virtual void onDeactivateVehicle()
	{
		if (engineAudioSource != null) {
			engineAudioSource.Stop ();
		}
	}

	/// <summary>
	/// Called when catching button (top right button) is pressed (touch down)
	/// </summary>
	public virtual void onCatchButtonPressed(){}
	/// <summary>
	/// Called when catching button (top right button) is not pressed
	/// </summary>
	public virtual void onCatchButtonUp(){}

	/// <summary>
	/// Called before removing this vehicle
	/// </summary>
	public virtual void onDeleteSelf(){}

	/// <summary>
	/// Removes this vehicle from the game
	/// </summary>
	public virtual void deleteSelf()
	{
		onDeleteSelf ();

		// The vehicle must have a parent; the whole parent object is destroyed.
		Destroy (gameObject.transform.parent.gameObject);
	}

	public virtual void onObjectAttached ()
	{}
	public virtual void onObjectDetatched ()
	{}

	/// <summary>
	/// Adds objective to vehicle
	/// </summary>
	public void addObjective()
	{
		activeObjectivesCount ++;
	}

	/// <summary>
	/// Removes objective of this vehicle
	/// </summary>
	public void removeObjective()
	{
		// No floor; calling this more often than addObjective makes the count negative.
		activeObjectivesCount--;
	}

	/// <summary>
	/// Gets the active objectives count targeted at this vehicle
	/// </summary>
	/// <returns>Active objectives count</returns>
	public int getActiveObjectivesCount()
	{
		return activeObjectivesCount;
	}

	private void createEngineAudio()
	{
		// With no clip, engineAudioSource stays null and every sound call skips it.
		if (engineAudioClip != null) {
			engineAudioSource = gameObject.AddComponent<AudioSource> ();
			engineAudioSource.clip = engineAudioClip;
			engineAudioSource.playOnAwake = false;
			engineAudioSource.loop = true;
		}
	}
}
