/*
 * Runs a level's objectives in the order they were registered and owns the shared target sensor,
 * target pointer and progress clock they use. Objectives come in through registerObjective and
 * positioned objects through addPositionedObject, both before start. start activates the first
 * objective, and onUpdate forwards each frame to the current one. onObjectiveComplete hides the
 * sensor and pointer and moves on, ending the level after the last objective. Positioned objects
 * are grouped by type so each one learns about its same-type peers.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDefine;

public class ObjectivesManager
{
	public GameScene gameScene;
	private GlobalGameAudioManager audioManager;
	private ObjectivesWindow objectivesWindow;
	private VehicleTargetSensor targetSensor;
	private VehicleTargetPointer targetPointer;
    private GameObject targetSensorObject;
    private GameObject targetPointerObject;
    private ProgressClock progressClock;

    private List<BaseObjective> objectives = new List<BaseObjective>();
	private BaseObjective currentObjective;
	private int currentObjectiveID;
	/// <summary>
	/// Snapshot of objectives.Count taken in start, so an objective registered after start is never
	/// reached.
	/// </summary>
	private int objectivesCount;
	/// <summary>
	/// Tracks whether the clock is open, so repeated start or stop calls do nothing and the failure
	/// sound plays only on a real stop.
	/// </summary>
	private bool progressClockStarted = false;

	private Dictionary<BaseObject.ObjectType, SameTypeObjectsHolder> objectsMap = new Dictionary<BaseObject.ObjectType, SameTypeObjectsHolder>();

	public ObjectivesManager(GameScene gameScene, ObjectivesWindow objectivesWindow, VehicleTargetSensor targetSensor, VehicleTargetPointer targetPointer,
                             ProgressClock progressClock)
    {
		this.gameScene = gameScene;
		this.audioManager = gameScene.getGlobalGameAudioManager();
		
		this.objectivesWindow = objectivesWindow;
		this.targetSensor = targetSensor;
		this.targetPointer = targetPointer;

        this.progressClock = progressClock;
        this.progressClock.passObjectivesManager(this, audioManager);

        this.targetSensorObject = targetSensor.getGameObject();
        this.targetPointerObject = targetPointer.getGameObject();
        // Sensor and pointer stay hidden until an objective calls setSensorTarget.
        this.targetSensorObject.SetActive(false);
        this.targetPointerObject.SetActive(false);
	}

	/// <summary>
	/// With no objectives registered this does nothing, so currentObjective stays null and onUpdate
	/// and onActiveVehicleChanged do nothing. Otherwise every group's destinations are set before
	/// the first objective activates.
	/// </summary>
	public void start()
    {
        objectivesCount = objectives.Count;
        if (objectivesCount > 0)
        {
            foreach (var item in objectsMap.Values)
            {
                item.setPossibleDestinations();
            }
            currentObjectiveID = 0;
            currentObjective = objectives[0];
            currentObjective.onActivate();
        }
    }

    public void onUpdate()
	{
		if (currentObjective != null)
		{
			currentObjective.onUpdate();				
		}
	}

    // 完成目标
    public void onObjectiveComplete()
    {
        this.targetSensorObject.SetActive(false);
        this.targetPointerObject.SetActive(false);
        this.activateNextObjective();
	}

	public void registerObjective(BaseObjective objective)
	{
		objectives.Add(objective);
	}

    // 激活下一个目标
	private void activateNextObjective()
    {
        // With 3 objectives, completing IDs 0 and 1 plays the sound and activates the next one.
        // Completing ID 2 calls handleLevelComplete, and no sound plays here.
        if (currentObjectiveID < objectivesCount - 1)
        {
            this.audioManager.playObjectiveCompleteSound();
            currentObjectiveID++;
            currentObjective = objectives[currentObjectiveID];
            currentObjective.onActivate();
        }
        else
        {
			Debug.Log("my专属测试log----------打开结算页面");
			// 打开结算页面
			this.gameScene.handleLevelComplete();
        }
    }

	public void onActiveVehicleChanged(BaseVehicle vehicle)
    {
		if (currentObjective != null)
		{
			currentObjective.onVehicleActivated(vehicle);
		}
    }

	/// <summary>
	/// The pointer is shown but deactivated first, then activated only if the target vehicle is the
	/// one currently driven.
	/// </summary>
	public void setSensorTarget(float targetX, float targetY, int vehicleID)
	{
		targetSensor.setTarget(targetX, targetY);
		targetPointer.setTarget(targetX);
		targetSensorObject.SetActive(true);
        targetPointerObject.SetActive(true);
        targetPointer.deactivate();

		if (vehicleID == gameScene.currentVehicleID)
		{
			targetPointer.activate();
		}
	}

    /// <summary>
    /// Returning the pointer also makes its object active.
    /// </summary>
    public VehicleTargetPointer getPointer()
	{
		targetPointerObject.SetActive(true);
		return targetPointer;
	}

	public ObjectivesWindow getObjectivesWindow()
	{
		return this.objectivesWindow;
	}

	public void displayMessage(string message)
	{
		objectivesWindow.displayMessage(message);   
	}

	//----------------------------------------------------------------------------
	//Positioned objects and stuff
	//----------------------------------------------------------------------------

	public void addPositionedObject(BasePositionedObject o)
    {
        BaseObject.ObjectType type = o.objectType;
        
		if (objectsMap.ContainsKey(type))
		{
			objectsMap[type].addObject(o);			
		}
		else
		{
			SameTypeObjectsHolder sameTypeObjectsHolder = new SameTypeObjectsHolder();
			sameTypeObjectsHolder.addObject(o);
			objectsMap.Add(type, sameTypeObjectsHolder);
		}
	}

	/// <summary>
	/// Opens the clock only when it is not already open, so calling this every update is harmless.
	/// </summary>
	public void startProgressClock()
	{
		if (!progressClockStarted)
        {
			progressClock.open();
			progressClockStarted = true;
		}
	}

	/// <summary>
	/// Closes the clock silently, whatever its current state.
	/// </summary>
	public void forceCloseProgressClock()
	{
		progressClock.close();
		progressClockStarted = false;
	}

	/// <summary>
	/// The failure sound plays only when an open clock is closed here.
	/// </summary>
	public void stopProgressClock()
	{
        if (progressClockStarted)
        {
			progressClockStarted = false;
			progressClock.close();
			this.audioManager.playFailureSound();
        }
	}

    public void setCurrentObjectiveFinished()
    {
        if (currentObjective != null)
        {
            currentObjective.onFinished();
        }
    }

    /// <summary>
    /// Holds every positioned object of one ObjectType. setPossibleDestinations hands each member
    /// the whole group list, including itself.
    /// </summary>
    private class SameTypeObjectsHolder
	{
		private List<BasePositionedObject> objects;
		private int objectsCount;
				
		public SameTypeObjectsHolder()
		{
			this.objects = new List<BasePositionedObject>();
		}

		public void addObject(BasePositionedObject o)
		{
			objects.Add(o);
			objectsCount++;
		}

		public void setPossibleDestinations()
		{
			for (int i = 0; i < objectsCount; i++)
			{
				objects[i].setPossibleObjects(objects, objectsCount);
			}
		}			              
	}
}
