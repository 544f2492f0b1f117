/*
 * Drives a wheeled vehicle each frame and pulses its loadable part's sprite between white and grey
 * while looping is on. Update runs the inherited acceleration and engine-sound steps, then the
 * subclass hook, then runAnimation. runAnimation starts a new fade pass whenever the previous one
 * has set animationFinished. startLoopingAnimation launches the first pass. stopLoopingAnimation
 * clears the flag, stops the pass in progress and puts the color back to white.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// Vehicle that take a part in truck loading/unloading
/// </summary>
public abstract class BaseLoadableVehicle : BaseWheeledVehicle
{
	public VehicleLoadSensor loadSensor;

	public SpriteRenderer loadablePartRenderer;


	private Color animationColor =new Color(0.667f, 0.667f, 0.667f);

	private bool runLoopingAnimation;
	/// <summary>
	/// Starts false, so runAnimation restarts nothing until a pass launched by
	/// startLoopingAnimation completes.
	/// </summary>
	private bool animationFinished;
	private Coroutine loopingCoroutine;

	public abstract string getLoadOnVehicleString();

	private void Update ()
	{
		handleAcceleration ();
		handleEngineSound ();
		onUpdate ();

		runAnimation ();
	}

	public void startLoopingAnimation()
	{
		if (!runLoopingAnimation) {
			runLoopingAnimation = true;
			loopingCoroutine = StartCoroutine (loopingAnimation ());
		}
	}

	public void  stopLoopingAnimation()
	{
		runLoopingAnimation = false;
		// The running pass is stopped, so it cannot overwrite the white reset.
		if (loopingCoroutine != null) {
			StopCoroutine (loopingCoroutine);
		}
		loadablePartRenderer.color = Color.white;
	}

	private void runAnimation()
	{
		if (runLoopingAnimation) {
			if (animationFinished) {
				// StartCoroutine runs the pass up to its first yield at once, which sets
				// animationFinished false before the next frame, so only one pass runs at a time.
				loopingCoroutine = StartCoroutine (loopingAnimation ());
			}
		}
	}

	private IEnumerator loopingAnimation()
	{
		animationFinished = false;
		float increment = 0.2f;
		float progress = 0;
		while (progress < 1) {
			loadablePartRenderer.color = Color.Lerp (Color.white, animationColor, progress);
			progress += increment;
			yield return new WaitForSeconds (0.04f);
		}
		progress = 0;

		while (progress	< 1) {
			loadablePartRenderer.color = Color.Lerp (animationColor, Color.white, progress);
			progress += increment;
			yield return new WaitForSeconds (0.04f);
		}

		animationFinished = true;
	}


	/// <summary>
	/// Gets the vehicle load sensor.
	/// </summary>
	/// <returns>The vehicle`s load sensor</returns>
	public VehicleLoadSensor getLoadSensor()
	{
		return loadSensor;
	}
}
