/*
 * Objective that shows the pour-cement prompt on activation and finishes on the first update where
 * the cement sensor reports filled. The target vehicle is only passed on to the base class; this
 * class does not use it.
 */
using UnityEngine;

public class ObjectivePourCement : BaseObjective
{

    private CementSensor cementSensor;

    private string message;

    public ObjectivePourCement(ObjectivesManager objectivesManager, BaseVehicle targetVehicle, CementSensor cementSensor) : 
        base(objectivesManager, targetVehicle)
    {
        this.cementSensor = cementSensor;
        this.message = GameManager.getInstance.getTextLoader().OBJECTIVE_POUR_CEMENT;
	} 

	public override void onActivate ()
	{
		objectivesManager.displayMessage(message);
	}

	public override void onUpdate ()
	{
        if (this.cementSensor.isFilled())
        {
            this.setObjectiveFinished();
        }
	}

	public override void onVehicleActivated (BaseVehicle activatedVehicle)
	{
		
	}

    public override void onFinished()
    {

    }
}
