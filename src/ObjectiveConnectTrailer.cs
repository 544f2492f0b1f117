/*
 * Objective that finishes once its trailer reports a connection. Activation shows the localized
 * connect-trailer message, and each update polls the trailer.
 */
using UnityEngine;


public class ObjectiveConnectTrailer : BaseObjective
{
   private BaseTrailer targetTrailer;
   private string message;

   public ObjectiveConnectTrailer(ObjectivesManager objectivesManager, BaseVehicle targetVehicle, BaseTrailer targetTrailer) : base(objectivesManager, targetVehicle)
   {
      this.targetTrailer = targetTrailer;
      // The text is read once, at construction, so a later language change does not alter it.
      this.message = GameManager.getInstance.getTextLoader().OBJECTIVE_CONNECT_TRAILER;
   }

   public override void onActivate()
   {
      this.objectivesManager.displayMessage(this.message);
   }

   public override void onUpdate()
   {
      if(this.targetTrailer.isConnected())
      {
         this.setObjectiveFinished();
      }
   }

   public override void onVehicleActivated(BaseVehicle activatedVehicle)
   {
      
   }

   public override void onFinished()
   {
      
   }
}
