using UnityEngine;

/// <summary>
/// Tweens only the x position; y comes from tempPos, which starts at zero.
/// </summary>
public class MoveXModifier : BaseModifier
{
   private Transform transform;
   private Vector2 tempPos;
   
   public MoveXModifier(Transform transform, float duration, float fromValue, float toValue) : this(transform, duration, fromValue, toValue, EaseLinear.getInstance)
   {
      
   }
   
   public MoveXModifier(Transform transform, float duration, float fromValue, float toValue, IEaseFunction easeFunction) : base(duration, fromValue, toValue, easeFunction)
   { 
      this.transform = transform;
   }

   protected override void onSetInitialValue(float value)
   {
      this.setPosition(value);
   }

   protected override void onSetValue(float percentageDone, float value)
   {
      this.setPosition(value);
   }

   /// <summary>
   /// Setting the position from tempPos moves the object to y = 0 and z = 0 on every step.
   /// </summary>
   private void setPosition(float posX)
   {
      this.tempPos.x = posX;
      this.transform.position = this.tempPos;
   }
}
