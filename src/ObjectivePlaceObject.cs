/*
 * Objective to move the registered objects into their goal positions. addObject stores each
 * object's positionedObject. Activation shows the prompt and switches on each object's position
 * check. Each update runs the progress clock while the conditions hold, and onFinished closes the
 * clock and switches the checks off.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectivePlaceObject : BaseObjective
{
	
	private List<BasePositionedObject> objects;
	int objectsCount;

	public ObjectivePlaceObject(ObjectivesManager objectivesManager) : base(objectivesManager, null)
	{
		objects = new List<BasePositionedObject>();
	} 

	public override void onActivate()
	{
        objectivesManager.displayMessage(GameManager.getInstance.getTextLoader().OBJECTIVE_PLACE_OBJECT);
        activatePositionChecks(true);
    }

	public override void onUpdate()
    {
        if (meetConditions())
        {
            objectivesManager.startProgressClock();
        }
        else
        {
			objectivesManager.stopProgressClock();
		} 
	}

	public override void onVehicleActivated(BaseVehicle activatedVehicle)
	{
		
	}

    /// <summary>
    /// Every object must report meetObjective and its instanceID must not be in
    /// gameScene.hookedObjects; one failure returns false. With no objects it returns true, so the
    /// clock starts.
    /// </summary>
    private bool meetConditions()
    {
        for (int i = 0; i < objectsCount; i++)
        {
            BasePositionedObject o = objects[i];
            
			if (!o.meetObjective)
			{
				return false;
			}
			else
			{
				if (gameScene.hookedObjects.Contains(o.instanceID))
				{
					return false;
				}
			}
        }
        return true;
    }

    private void activatePositionChecks(bool activate)
    {
        for (int i = 0; i < objectsCount; i++)
        {
            BasePositionedObject o = objects[i];
            o.activatePositionCheck(activate);
        }
   
    }

    public void addObject(BaseObject o)
	{
		objects.Add(o.positionedObject);
		objectsCount++;   
	}

    public override void onFinished()
    {
        objectivesManager.forceCloseProgressClock();
        this.setObjectiveFinished();
        this.activatePositionChecks(false);
    }
}
