/*
 * Fades a SpriteRenderer: BaseModifier drives a float from fromValue to toValue over duration, and
 * each value is written into the sprite color's alpha channel.
 */
using UnityEngine;

public class AlphaModifier: BaseModifier
{
	SpriteRenderer spriteRenderer;
	Color tempColor;
	
	/// <summary>
	/// Uses linear easing when no ease function is given.
	/// </summary>
	public AlphaModifier (SpriteRenderer spriteRenderer, float duration, float fromValue, float toValue): this (spriteRenderer, duration, fromValue, toValue, EaseLinear.getInstance)
	{
	}
	
	public AlphaModifier (SpriteRenderer spriteRenderer, float duration, float fromValue, float toValue, IEaseFunction easeFunction): base (duration, fromValue, toValue, easeFunction)
	{
		this.spriteRenderer = spriteRenderer;
		tempColor = spriteRenderer.color;
	}
	
	protected override void onSetInitialValue (float value)
	{
		setAlpha (value);
	}

	protected override void onSetValue (float percentageDone, float value)
	{
		setAlpha (value);
	}
	
	/// <summary>
	/// Color is a struct, so the current color is read, only its alpha is changed, and the whole
	/// value is assigned back; RGB keeps what the renderer holds.
	/// </summary>
	void setAlpha (float alpha)
	{
		tempColor = spriteRenderer.color;
		tempColor.a = alpha;
		spriteRenderer.color = tempColor;
	}
}
