/*
 * Objective that finishes when every Brick added through addObject is destroyed. If none remain at
 * activation, it finishes at once; otherwise it starts their looping animation and shows the
 * message, then rechecks on every fourth update.
 */
using System.Collections.Generic;

public class ObjectiveDestroyBrick : BaseObjective
{
   private List<Brick> bricks;
   private int bricksCount, updates;
   
   public ObjectiveDestroyBrick(ObjectivesManager objectivesManager) : base(objectivesManager, null)
   {
      this.bricks = new List<Brick>();
   }

   public override void onActivate()
   {
      if(this.anyBrickStillExists())
      {
         this.setObjectsLoopingAnimationRunning(true);
         this.objectivesManager.displayMessage(GameManager.getInstance.getTextLoader().OBJECTIVE_DESTROY_BRICK);
      }
      else
      {
         this.setObjectiveFinished();
      }
   }

   public override void onUpdate()
   {
      this.updates++;
      // The counter goes 1, 2, 3, 4, then resets to 0 and scans, so bricks are checked on every
      // fourth call.
      if(this.updates == 4)
      {
         this.updates = 0;
         if(!this.anyBrickStillExists())
         {
            this.setObjectiveFinished();
         }
      }
   }
   
   public override void onVehicleActivated(BaseVehicle activatedVehicle)
   {
      
   }
   
   //----Public methods----
   public void addObject(Brick brick)
   {
      this.bricks.Add(brick);
      // bricksCount tracks the list length and bounds both loops below.
      this.bricksCount++;
   }
   
   //-----Private methods-----
   private void setObjectsLoopingAnimationRunning(bool running)
   {
      for(int i=0;i<this.bricksCount;i++)
      {
         if(running)
         {
            this.bricks[i].startLoopingAnimation();
         }
         else
         {
            this.bricks[i].stopLoopingAnimation();
         }
      }
   }
   
   private bool anyBrickStillExists()
   {
      // With no bricks added this returns false, so onActivate finishes the objective immediately.
      for(int i=0;i<this.bricksCount;i++)
      {
         if(!this.bricks[i].isDestroyed())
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
