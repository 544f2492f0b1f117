/// <summary>
/// Base class for objectives
/// </summary>
public abstract class BaseObjective
{


	/// <summary>
	/// Set true only in setObjectiveFinished; nothing here clears it.
	/// </summary>
	protected bool meetObjectiveConditions;

	protected ObjectivesManager objectivesManager;
	protected BaseVehicle targetVehicle;
	protected GameScene gameScene;


	public abstract void onActivate();
	public abstract void onUpdate();
	public abstract void onFinished();
	public abstract void onVehicleActivated(BaseVehicle activatedVehicle);

	/// <summary>
	/// objectivesManager must be non-null because its gameScene is read at once. With a target
	/// vehicle, its objective count rises here and falls in setObjectiveFinished.
	/// </summary>
	public BaseObjective(ObjectivesManager objectivesManager,BaseVehicle targetVehicle)
	{
		this.objectivesManager = objectivesManager;
		gameScene = objectivesManager.gameScene;
		if (targetVehicle != null) {
			this.targetVehicle = targetVehicle;
			this.targetVehicle.addObjective ();
		}
	}

	/// <summary>
	/// Each call notifies the manager and, with a target, lowers its count by one to match the
	/// constructor's raise.
	/// </summary>
	protected void setObjectiveFinished()
	{
		meetObjectiveConditions = true;
		objectivesManager.onObjectiveComplete ();
		if (targetVehicle != null) {
			targetVehicle.removeObjective ();
		}
		GameReferencesManager.getInstance.getGameScene().deactivateDestroyButtonIfNeeded ();
	}
}
