/*
 * Objective that finishes once every registered fire sensor reports extinguished. If none are
 * burning at activation, it finishes at once; otherwise it shows the prompt. Updates run the check
 * only on every fourth call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveExtinguishFires : BaseObjective
{

	private List<FireSensor> fires;
	private int firesCount;

	private int updates = 0;

    public ObjectiveExtinguishFires(ObjectivesManager objectivesManager) : base(objectivesManager, null)
	{
		fires = new List<FireSensor>();
	} 

	public override void onActivate()
	{

		if (anyFiresStillExists())
        {
            objectivesManager.displayMessage(GameManager.getInstance.getTextLoader().OBJECTIVE_EXTINGUISH_FIRES);
		}
		else
		{
			setObjectiveFinished();
		}

    }

	public override void onUpdate()
	{
		updates++;
		// The counter runs from 1 to 4 and then resets, so anyFiresStillExists is evaluated once
		// per four updates.
		if (updates == 4)
		{
			updates = 0;
			if (!anyFiresStillExists())
			{					
				this.setObjectiveFinished();
			}
		}
	}

	public override void onVehicleActivated(BaseVehicle activatedVehicle)
	{
		
	}
		
	public void addFire(FireSensor fire)
    {
        fires.Add(fire);
       	 				   
		firesCount++;
	} 

	/// <summary>
	/// Returns true at the first fire that is not extinguished; with no fires it returns false.
	/// </summary>
	private bool anyFiresStillExists()
	{
		for (int i = 0; i < firesCount; i++)
		{
			var fire = fires[i];
			if (!fire.isExtinguished())
			{
				return true;				  
			}
		}
		return false;		   
	}

    public override void onFinished()
    {
        
    }
}
