/*
 * Objective that finishes once every registered tarmac rock is destroyed. Activation starts each
 * rock's looping animation and shows the prompt. Every fourth update checks the rocks and, when
 * all are destroyed, stops their animations before finishing. If no rocks were added, the first
 * check finishes it.
 */
using System.Collections.Generic;

public class ObjectiveTarmacRolling : BaseObjective
{
	private List<TarmacRock> objects;
	int objectsCount;

	private int updates = 0;

	public ObjectiveTarmacRolling(ObjectivesManager objectivesManager, BaseVehicle targetVehicle) : base(objectivesManager, targetVehicle)
	{
		objects = new List<TarmacRock>();
	}

	public override void onActivate()
	{
		setObjectsLoopingAnimationRunning(true);
        objectivesManager.displayMessage(GameManager.getInstance.getTextLoader().OBJECTIVE_TARMAC_ROLLING);
    }

	public override void onUpdate()
	{
		updates++;
		if (updates == 4)
		{
			updates = 0;
			
			if (allTarmacRolled())
			{
				setObjectsLoopingAnimationRunning(false);
				this.setObjectiveFinished();
			}			
		}
	}

	public override void onVehicleActivated(BaseVehicle activatedVehicle)
	{
		
	}

    /// <summary>
    /// Returns false at the first rock that is not yet destroyed.
    /// </summary>
    private bool allTarmacRolled()
	{
		for (int i = 0; i < objectsCount; i++)
		{
			if (!objects[i].isDestroyed())
			{
				return false;
			}
		}
		return true;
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

    public void addObject(TarmacRock o)
	{
		objects.Add(o);
		objectsCount++;   
	}


    public override void onFinished()
    {
        
    }
}
