/*
 * Animates a transform's uniform x and y scale through BaseModifier. Each value it receives, the
 * initial one included, goes to both axes.
 */
using UnityEngine;

using com.zenmevio.constructioncity2;

public class ScaleModifier : BaseModifier
{
    Transform spriteTransform;
    /// <summary>
    /// Vector2 buffer: assigning it to localScale converts it to a Vector3 with z set to 0.
    /// </summary>
    Vector2 tempScale;

    public ScaleModifier(Transform spriteTransform, float duration, float fromValue, float toValue) : this(spriteTransform, duration, fromValue, toValue, EaseLinear.getInstance)
    {

    }

    public ScaleModifier(Transform spriteTransform, float duration, float fromValue, float toValue, IEaseFunction easeFunction) : base(duration, fromValue, toValue, easeFunction)
    {
        this.spriteTransform = spriteTransform;

        tempScale = spriteTransform.localScale;
    }

    protected override void onSetInitialValue(float value)
    {
        setScale(value);
    }

    protected override void onSetValue(float percentageDone, float value)
    {
        setScale(value);
    }

    private void setScale(float scale)
    {
        tempScale.x = scale;
        tempScale.y = scale;
        spriteTransform.localScale = tempScale;
    }
}
