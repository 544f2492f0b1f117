using UnityEngine;
using DG.Tweening;


/// <summary>
/// Base class for every modifier 
/// </summary>
public abstract class BaseModifier {


	private bool finished;
	private float secondsElapsed;
	private float valueSpan;
	private float duration;
	private float fromValue;


	private IModifierListener modifierListener;
	private IEaseFunction easeFunction;


	public BaseModifier(float duration, float fromValue, float toValue) : this(duration,fromValue,toValue, EaseLinear.getInstance)
	{
	}

	public BaseModifier(float duration, float fromValue, float toValue,
		IEaseFunction easeFunction)
	{
		this.duration = duration;
		this.fromValue = fromValue;
		// The span is stored instead of the end value; for 2 to 5 it is 3.
		this.valueSpan = toValue - fromValue;
		this.easeFunction = easeFunction;
	}


	/// <summary>
	/// Called each frame in order to update the modifier
	/// </summary>
	/// <param name="secondsElapsed">Seconds elapsed since last iteration</param>
	public void onUpdate(float secondsElapsed)
	{
		if(!finished)
		{
			// Initial value and start notice fire on the first call, while nothing has elapsed yet.
			if(this.secondsElapsed==0)
			{
				onManagedInitialize();
				onModifierStarted();
			}

			// The step is clamped so the elapsed total lands on duration, not past it; a duration of
			// -1 has no end to clamp to.
			if(duration!=-1 && this.secondsElapsed+secondsElapsed >= duration)
			{
				secondsElapsed=duration-this.secondsElapsed;
			}
			this.secondsElapsed += secondsElapsed;
			onManagedUpdate(secondsElapsed);

			// A duration of -1 never finishes.
			if(duration!=-1 && this.secondsElapsed>=duration)
			{
				finished=true;
				onModifierFinished();
			}

		}
	}

	protected void onManagedInitialize()
	{
		onSetInitialValue(fromValue);
	}

	protected void onManagedUpdate(float secondsElapsed)
	{
		// With linear ease, 0.5 s of 2 s gives 0.25, so from 2 to 5 the value is 2.75.
		float percentageDone = easeFunction.getPercentage(this.secondsElapsed, duration);
		onSetValue (percentageDone, fromValue + percentageDone*valueSpan);
	}

	/// <summary>
	/// Adds the modifier listener.
	/// </summary>
	/// <param name="modifierListener">Listener.</param>
	public void addModifierListener(IModifierListener modifierListener)
	{
		// Only one listener is kept; adding another replaces it.
		this.modifierListener = modifierListener;
	}

	/// <summary>
	/// Removes the modifier listener.
	/// </summary>
	public void removeModifierListener()
	{
		this.modifierListener = null;
	}

	/// <summary>
	/// Notifies listeners about modifier start
	/// </summary>
	public void onModifierStarted ()
	{
		if (modifierListener != null)
			modifierListener.onModifierStarted (this);
	}


	/// <summary>
	/// Notifies listeners about modifier end
	/// </summary>
	public void onModifierFinished ()
	{
		if (modifierListener != null)
			modifierListener.onModifierFinished (this);
	}


	/// <summary>
	/// Called when the initial value is set
	/// </summary>
	/// <param name="value">Current value</param>
	protected abstract void onSetInitialValue(float value);


	/// <summary>
	/// Called when value has changed
	/// </summary>
	/// <param name="percentageDone">Percentage done.</param>
	/// <param name="value">Current value</param>
	protected abstract void onSetValue(float percentageDone,float value);

	/// <summary>
	/// Reset the modifier
	/// </summary>
	/// <param name="duration">Duration.</param>
	/// <param name="fromValue">From value.</param>
	/// <param name="toValue">To value.</param>
	public void reset(float duration,float fromValue,float toValue)
	{
		// The ease function and listener stay as they were.
		this.finished=false;
		this.secondsElapsed=0;
		this.duration = duration;
		this.fromValue=fromValue;
		this.valueSpan= toValue - fromValue;

	}

	/// <summary>
	/// Determines whether this modifier is finished
	/// </summary>
	/// <returns><c>true</c> if this instance is finished; otherwise, <c>false</c>.</returns>
	public bool isFinished()
	{
		return finished;
	}
}
