using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class for trailers
/// </summary>
public class BaseTrailer : MonoBehaviour {

	public GameObject trailerStand;
	public GameObject sesnor;

	public Rigidbody2D mainBody;

	public WheelJoint2D joint1;
	public WheelJoint2D joint2;

	public SpriteRenderer mainRenderer;
	public SpriteRenderer wheelRenderer1;
	public SpriteRenderer wheelRenderer2;

	Color animationColor = new Color(0.667f, 0.667f, 0.667f);

	private bool connected;


	void Start () {
		
	}
	
	void Update () {
		
	}

	/// <summary>
	/// Called when trailer is connected
	/// </summary>
	public void onTrailerConnedted()
	{
		// Connecting hides the stand and turns off the wheel motors so the trailer rolls freely.
		trailerStand.SetActive (false);
		setWheelsEnabled (false);
		connected = true;

		// The coroutine is started by name here and by enumerator on disconnect.
		StartCoroutine ("anim");
	}

	/// <summary>
	/// Called when trailer is disconnected
	/// </summary>
	public void onTrailerDisconnected()
	{
		trailerStand.SetActive (true);
		setWheelsEnabled (true);
		connected = false;

		StartCoroutine (anim ());
	}

	/// <summary>
	/// Determines whether this instance is connected
	/// </summary>
	/// <returns><c>true</c> if this instance is connected; otherwise, <c>false</c>.</returns>
	public bool isConnected()
	{
		return connected;
	}

	/// <summary>
	/// Gets the trailer main body
	/// </summary>
	/// <returns>The trailer`s main body</returns>
	public Rigidbody2D getMainBody()
	{
		return mainBody;
	}

	/// <summary>
	/// Gets the sensor position relative to trailer object
	/// </summary>
	/// <returns>Sensors local position</returns>
	public Vector3 getSensorLocalPos()
	{
		return sesnor.transform.localPosition;
	}

	/// <summary>
	/// Sets the wheels enabled.
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enabled.</param>
	public void setWheelsEnabled(bool enabled)
	{
		joint1.useMotor = enabled;
		joint2.useMotor = enabled;
	}

	/// <summary>
	/// Removes itself from game
	/// </summary>
	public virtual void deleteSelf()
	{
		// Destroys only the trailer object, unlike BaseVehicle, which destroys its parent.
		Destroy (gameObject);
	}

	/// <summary>
	/// Ten 0.02 s steps darken body and both wheels, then ten more bring them back to white.
	/// </summary>
	private IEnumerator anim()
	{
		float increment = 0.2f;
		float progress = 0;
		while (progress < 1) {
			mainRenderer.color = Color.Lerp (Color.white, animationColor, progress);
			wheelRenderer1.color = Color.Lerp (Color.white, animationColor, progress);
			wheelRenderer2.color = Color.Lerp (Color.white, animationColor, progress);

			progress += increment;
			yield return new WaitForSeconds (0.02f);
		}
		progress = 0;

		while (progress	< 1) {
			mainRenderer.color = Color.Lerp (animationColor, Color.white, progress);
			wheelRenderer1.color = Color.Lerp (animationColor, Color.white, progress);
			wheelRenderer2.color = Color.Lerp (animationColor, Color.white, progress);
			progress += increment;
			yield return new WaitForSeconds (0.02f);
		}
		mainRenderer.color = Color.white;
		wheelRenderer1.color = Color.white;
		wheelRenderer2.color = Color.white;
	}
}
