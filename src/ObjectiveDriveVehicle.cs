/*
 * Objective that completes once the target vehicle stops near a given point. The constructor
 * caches the vehicle's transform, ID and drive prompt, and turns the "$1 " and " $2" markers into
 * a yellow rich-text span. Activation aims the manager's sensor and pointer at the point and shows
 * the prompt. Each update then checks the vehicle's position and speed.
 */
using UnityEngine;

public class ObjectiveDriveVehicle : BaseObjective
{
	
	private Transform targetTransform;
	private float targetX, targetY;
    private int vehicleID;
    private string message;
    /// <summary>
    /// Horizontal tolerance in world units, 1 by default; the constructor lowers it to 0.7 for
    /// helicopters.
    /// </summary>
    private float tolerationDistance = 1f;

    public ObjectiveDriveVehicle(ObjectivesManager objectivesManager, BaseVehicle targetVehicle, float targetX, float targetY) : 
        base(objectivesManager, targetVehicle)
	{
		this.targetX = targetX;
		this.targetY = targetY;
		this.targetTransform = targetVehicle.getMainTransform();
        this.vehicleID = targetVehicle.getVehicleID();

        this.message = targetVehicle.getDriveVehicleString();
        this.message = this.message.Replace("$1 ", "<color=yellow>");
        this.message = this.message.Replace(" $2", "</color>");
        switch (targetVehicle.getVehicleType()) {
			case VehicleType.HELICOPTER:
				tolerationDistance = 0.7f;
				break;
		}
	} 

	public override void onActivate ()
	{
        objectivesManager.setSensorTarget(targetX, targetY, vehicleID);
        objectivesManager.displayMessage(message);
    }

	public override void onUpdate ()
	{
        // Finishes when x is within tolerationDistance, y is within a fixed 1 unit and the speed
        // magnitude is at most 20. For example, a helicopter 0.8 units off in x does not finish,
        // but any other vehicle does.
        if ((Mathf.Abs(targetTransform.position.x - targetX) <= tolerationDistance) &&
            (Mathf.Abs(targetTransform.position.y - targetY) <= 1f) &&
            isVehicleDrivingSlow())
        {
            setObjectiveFinished();
        }
	}

	public override void onVehicleActivated (BaseVehicle activatedVehicle)
	{
		// The pointer is shown only while this objective's own vehicle is the active one.
		if (vehicleID == activatedVehicle.getVehicleID()) {
			objectivesManager.getPointer().activate();
		} else {
			objectivesManager.getPointer().deactivate();
		}
	}

    private bool isVehicleDrivingSlow()
    {
        if (Mathf.Abs(targetVehicle.getCurrentSpeed()) <= 20f)
            return true;
        return false;
    }

    public override void onFinished ()
	{
		
	}
}
