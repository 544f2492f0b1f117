/*
 * Moves a Transform along x through the BaseModifier tween. The base class is given the duration,
 * start and end values and ease; the initial value and every later value go to setPosition. The
 * short constructor uses the linear ease.
 */
using UnityEngine;

/// <summary>
/// Tweens only the x position; y and z stay where they are.
/// </summary>
public class MoveXModifier : BaseModifier
{
   private Transform transform;
   private Vector3 tempPos;
   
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

   private void setPosition(float posX)
   {
      // position returns a copy, so the copy is edited and written back.
      this.tempPos = this.transform.position;
      this.tempPos.x = posX;
      this.transform.position = this.tempPos;
   }
}
