/*
 * Base component for game objects. It caches the sprite renderer and an instance ID on Awake and
 * forwards Awake, Start and Update to overridable hooks. It also tints the sprite toward grey and
 * back with two coroutines that share spriteRenderer. anim plays once in 0.02 s steps when
 * onCatched is called. loopingAnimation uses 0.04 s steps, is restarted by runAnimation each frame
 * after a pass ends, and repeats until stopLoopingAnimation. onCatched does nothing while looping
 * runs. positionedObject is assigned from outside through setPositionedObjectRef.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Base class for any game object object
/// </summary>
public class BaseObject : MonoBehaviour , IGameObject {

	public enum ObjectType
	{
		TYPE_CONTAINER_BIG,TYPE_CONTAINER_SMALL,TYPE_WOOD,TYPE_STEEL,TYPE_CEMENT_PALLETE,TYPE_PALLETE,TYPE_EXPLOSIVE_BARREL,
		TYPE_OIL_BARREL,TYPE_STONE,TYPE_BOX,
		TYPE_TNT_BOX, TYPE_BIN,TYPE_NONE
	}

	public Collider2D mainCollider;

	public ObjectType objectType;
	public float statusWidth;
	public float statusHeight;
	[HideInInspector]public int instanceID;

	[HideInInspector]public BasePositionedObject positionedObject;


	protected SpriteRenderer spriteRenderer;


	private Color animationColor = new Color(0.667f, 0.667f, 0.667f);

	private bool runLoopingAnimation;
	private bool animationFinished;
	private Coroutine loopingCoroutine;

	private void Awake ()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();

		// This is the transform's instance ID, while getInstanceID returns the component's own ID;
		// they are different Unity objects, so the two values differ.
		instanceID = transform.GetInstanceID ();
		onAwake ();
	}

	private void Start ()
	{
		onStart ();
	}

	private void Update ()
	{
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
		// Calling stop before start changes nothing, not even the color.
		if (runLoopingAnimation) {
			runLoopingAnimation = false;
			// The running pass is stopped, so it cannot overwrite the white reset.
			if (loopingCoroutine != null) {
				StopCoroutine (loopingCoroutine);
			}
			spriteRenderer.color = Color.white;
		}
	}

	public void onCatched()
	{
		// Skipping while looping keeps the one-shot and looping coroutines from writing the color
		// at the same time.
		if (!runLoopingAnimation) {
			StartCoroutine (anim ());
		}
	}

	public virtual void onAwake(){}
	public virtual void onStart(){}
	public virtual void onUpdate(){}

	private void runAnimation()
	{
		if (runLoopingAnimation) {
			if (animationFinished) {
				loopingCoroutine = StartCoroutine (loopingAnimation ());
			}
		}
	}

	/// <summary>
	/// Progress goes up in steps of 0.2, so each half ends about 80% of the way and the final color
	/// is not reset to exact white. It leaves animationFinished untouched, so the looping restart
	/// logic is unaffected.
	/// </summary>
	private IEnumerator anim()
	{
		float increment = 0.2f;
		float progress = 0;
		while (progress < 1) {
			spriteRenderer.color = Color.Lerp (Color.white, animationColor, progress);
			progress += increment;
			yield return new WaitForSeconds (0.02f);
		}
		progress = 0;

		while (progress	< 1) {
			spriteRenderer.color = Color.Lerp (animationColor, Color.white, progress);
			progress += increment;
			yield return new WaitForSeconds (0.02f);
		}
	}

	private IEnumerator loopingAnimation()
	{
		animationFinished = false;
		float increment = 0.2f;
		float progress = 0;
		while (progress < 1) {
			spriteRenderer.color = Color.Lerp (Color.white, animationColor, progress);
			progress += increment;
			yield return new WaitForSeconds (0.04f);
		}
		progress = 0;

		while (progress	< 1) {
			spriteRenderer.color = Color.Lerp (animationColor, Color.white, progress);
			progress += increment;
			yield return new WaitForSeconds (0.04f);
		}

		animationFinished = true;
	}

	public void setPositionedObjectRef(BasePositionedObject positionedObject)
	{
		this.positionedObject = positionedObject;
	}

	public int getInstanceID()
	{
		return GetInstanceID ();
	}

}
