/*
 * Objective to load the registered objects into a hole, as judged by a HoleFillSensor. Activation
 * animates the objects, shows the prompt and enables the sensor. Every fourth update starts the
 * progress clock while the sensor reports the objects loaded, and stops it otherwise. onFinished
 * closes the clock, stops the animations and disables the sensor again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveFillTheHole : BaseObjective
{
	
	List<BaseObject> objects;
	int objectsCount;
	private HoleFillSensor sensor;

	private int updates = 0;

    public ObjectiveFillTheHole(ObjectivesManager objectivesManager, HoleFillSensor holeFillSensor) : base(objectivesManager, null)
	{
		objects = new List<BaseObject>();
		this.sensor = holeFillSensor;
	}

	public override void onActivate()
	{
		setObjectsLoopingAnimationRunning(true);
        objectivesManager.displayMessage(GameManager.getInstance.getTextLoader().OBJECTIVE_FILL_THE_HOLE);
        sensor.setEnabled(true);
    }

	public override void onUpdate()
	{
		updates++;
		if (updates == 4)
		{
			updates = 0;
			// The sensor receives the list together with the number of entries it should examine.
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
        this.sensor.setEnabled(false);
    }
}
