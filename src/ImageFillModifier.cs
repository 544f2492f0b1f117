/*
 * BaseModifier computes each eased value from the duration and range, and both the start value and
 * every update are written straight to the image's fillAmount. The shorter constructor uses linear
 * easing.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Changes the fill amount of an Image over time
/// </summary>
public class ImageFillModifier : BaseModifier
{
    SpriteRenderer spriteRenderer;
    UnityEngine.UI.Image image;

    public ImageFillModifier(UnityEngine.UI.Image image, float duration, float fromValue, float toValue)
        : this(image, duration, fromValue, toValue, EaseLinear.getInstance)
    {
    }

    public ImageFillModifier(UnityEngine.UI.Image image, float duration, float fromValue, float toValue, IEaseFunction easeFunction) : base(duration, fromValue, toValue, easeFunction)
    {
        // fillAmount expects 0 to 1, so fromValue and toValue are normally in that range.
        this.image = image;
    }

    protected override void onSetInitialValue(float value)
    {
        setFill(value);
    }

    protected override void onSetValue(float percentageDone, float value)
    {
        setFill(value);
    }

    private void setFill(float value)
    {
        image.fillAmount = value;
    }
}
