/*
 * Objective to load the registered objects onto the target vehicle. The constructor casts that
 * vehicle to BaseLoadableVehicle to get its load sensor and prompt, and turns the prompt markers
 * into a yellow span. Activation animates the objects and the vehicle that owns the sensor. Every
 * fourth update starts or stops the progress clock according to what the sensor reports.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveLoadOnVehicle : BaseObjective
{
	List<BaseObject> objects;
	int objectsCount;
	private VehicleLoadSensor sensor;

	private int updates = 0;
	private string message;

    public ObjectiveLoadOnVehicle(ObjectivesManager objectivesManager, BaseVehicle targetVehicle) : base(objectivesManager, targetVehicle)
	{
		objects = new List<BaseObject>();
		// This is a direct cast, so a vehicle of any other type throws InvalidCastException here.
		BaseLoadableVehicle vehicle = (BaseLoadableVehicle)targetVehicle;
		this.sensor = vehicle.getLoadSensor();

        this.message = vehicle.getLoadOnVehicleString();
        this.message = this.message.Replace("$1 ", "<color=yellow>");
        this.message = this.message.Replace(" $2", "</color>");

    }

	public override void onActivate()
	{
		setObjectsLoopingAnimationRunning(true);
        objectivesManager.displayMessage(message);
    }

	public override void onUpdate()
	{
		updates++;
		if (updates == 4)
		{
			updates = 0;
			if (sensor.objectsLoaded(objects, objectsCount))
			{
				objectivesManager.startProgressClock();
			}
			else
			{
				objectivesManager.stopProgressClock();
			}
		}
	}

	public override void onVehicleActivated(BaseVehicle activatedVehicle)
	{
		
	}

	private void setObjectsLoopingAnimationRunning(bool running)
	{
		for (int i = 0; i < objectsCount; i++)
		{
			if (running)
			{
				objects[i].startLoopingAnimation();
			}
			else
			{
				objects[i].stopLoopingAnimation();
			}
		}
		// The vehicle that owns the sensor starts and stops its animation together with the
		// objects.
		if (running)
		{
			sensor.parentVehicle.startLoopingAnimation();
		}
		else
		{
			sensor.parentVehicle.stopLoopingAnimation();
		}
	}

	public void addObject(BaseObject o)
	{
		objects.Add(o);
		objectsCount++;   
	} 

    public override void onFinished()
    {
        objectivesManager.forceCloseProgressClock();
        this.setObjectsLoopingAnimationRunning(false);
        this.setObjectiveFinished();
    }
}
