/*
 * Animates a transform's scale through BaseModifier. Each value it receives, the initial one
 * included, goes to x, y and z alike.
 */
using UnityEngine;

using com.zenmevio.constructioncity2;

public class ScaleModifier3D : BaseModifier
{
    Transform spriteTransform;
    Vector3 tempScale;

    public ScaleModifier3D(Transform spriteTransform, float duration, float fromValue, float toValue) : this(spriteTransform, duration, fromValue, toValue, EaseLinear.getInstance)
    {

    }

    public ScaleModifier3D(Transform spriteTransform, float duration, float fromValue, float toValue, IEaseFunction easeFunction) : base(duration, fromValue, toValue, easeFunction)
    {
        this.spriteTransform = spriteTransform;

        // Every setScale call overwrites all three components of this captured scale, so it serves
        // only as a reusable buffer.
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
        tempScale.z = scale;
        spriteTransform.localScale = tempScale;
    }
}
