/*
 * Shows where an object must be placed and whether it is there. On Awake it copies type and status
 * size from the sibling BaseObject. It then builds two sprites on the "outlines" layer: a
 * half-transparent white ghost of this sprite and a half-transparent green status box. After
 * setDestination and setPossibleObjects, activatePositionCheck(true) moves both sprites to the
 * destination. From then on, each frame Update sets meetObjective and shows the green box when any
 * listed object lies within tolerationDistance of the destination on both axes. Otherwise it shows
 * the ghost. OnDestroy removes both helper objects.
 */
using UnityEngine;

using System.Collections.Generic;

public class BasePositionedObject : MonoBehaviour ,IGameObject {

	[HideInInspector] public bool meetObjective;

	float tolerationDistance;

	[HideInInspector] public BaseObject.ObjectType objectType;

	float statusWidth;
	float statusHeight;


	[HideInInspector] public int instanceID;

	List<BasePositionedObject> objectsOfSameType;
	int objectsOfSameTypeCount;
	bool positionCheck;

	float destinationX;
	float destinationY;

	GameObject ghost;
	GameObject status;

	SpriteRenderer spriteRenderer;
	SpriteRenderer ghostRenderer;
	SpriteRenderer statusRenderer;

	BaseObject baseObject;

	private void Awake()
	{
		// Type and status size are read from this BaseObject, so one must sit on the same
		// GameObject.
		baseObject = GetComponent<BaseObject> ();

		objectsOfSameType = new List<BasePositionedObject>();

		spriteRenderer = GetComponent<SpriteRenderer>();


		// One value serves both as the per-axis match tolerance and as the padding added to the
		// status box scale.
		tolerationDistance = 0.05f;
		statusWidth = baseObject.statusWidth;
		statusHeight = baseObject.statusHeight;
		objectType = baseObject.objectType;

		instanceID = transform.GetInstanceID ();


		createGhost ();
	}

	void Update()
	{
		if (positionCheck) {
			// The match looks at the objects passed to setPossibleObjects, not at this object's
			// own position.
			if (meetPositionRequirements (destinationX, destinationY)) {
				meetObjective = true;
				status.SetActive (true);
				ghost.SetActive (false);
			} else {
				meetObjective = false;
				status.SetActive (false);
				ghost.SetActive (true);
			}
		}
	}


	void OnDestroy()
	{
		Destroy (ghost);
		Destroy (status);
	}

	void createGhost()
	{
		status = new GameObject ();
		status.AddComponent<SpriteRenderer> ();
		statusRenderer = status.GetComponent<SpriteRenderer> ();
		statusRenderer.sprite = GameReferencesManager.getInstance.getGameScene ().statusSprite;
		statusRenderer.sortingLayerName = "outlines";	
		statusRenderer.sortingOrder = 1;
		// For example, a status size of 1 by 0.5 gives a scale of 1.05 by 0.55.
		status.transform.localScale = new Vector2 (statusWidth + tolerationDistance, statusHeight + tolerationDistance);
		setAlpha (statusRenderer, 0.5f, Color.green);
		status.SetActive (false);

		ghost = new GameObject ();
		ghost.AddComponent<SpriteRenderer> ();
		ghostRenderer = ghost.GetComponent<SpriteRenderer> ();
		ghostRenderer.sprite = spriteRenderer.sprite;
		ghostRenderer.sortingLayerName = "outlines";
		ghost.transform.localScale = new Vector2 (this.transform.localScale.x, this.transform.localScale.y);
		setAlpha (ghostRenderer, 0.5f, Color.white);
		ghost.SetActive (false);

		ghost.AddComponent<Animator> ().runtimeAnimatorController = Resources.Load("animations/ghostCont") as RuntimeAnimatorController;
	}

	/// <summary>
	/// Only the first objectsOfSameTypeCount entries are checked, so the count must not exceed the
	/// list length.
	/// </summary>
	public void setPossibleObjects(List<BasePositionedObject> objectsOfSameType,int objectsOfSameTypeCount)
	{
		this.objectsOfSameType = objectsOfSameType;
		this.objectsOfSameTypeCount = objectsOfSameTypeCount;
	}

	public bool meetPositionRequirements(float x,float y)
	{
		for (int  i = 0; i < objectsOfSameTypeCount; i++) {
			BasePositionedObject otherObject = objectsOfSameType [i];
			// Example: with the destination at (2, 3), an object at (2.04, 2.97) gives 0.04 and
			// 0.03, both within 0.05, so it matches.
			if (Mathf.Abs (x - otherObject.transform.position.x) <= tolerationDistance && Mathf.Abs (y - otherObject.transform.position.y) <= tolerationDistance) {
				return true;
			}
		}
		return false;
	}

	public void activatePositionCheck(bool activate)
	{
		if (activate) {
			// Only the ghost is shown here; Update decides on the next frame whether to swap it
			// for the status box. Without an earlier setDestination, both sit at (0, 0).
			ghost.SetActive (true);
			positionCheck = true;
			ghost.transform.position = new Vector3 (destinationX, destinationY, 0);
			status.transform.position = new Vector3 (destinationX, destinationY, 0);
		} else {
			positionCheck = false;
			status.SetActive (false);
			ghost.SetActive (false);
		}
	}

	public void setDestination(float destinationX, float destinationY)
	{
		this.destinationX = destinationX;
		this.destinationY = destinationY;
	}

	private void setAlpha(SpriteRenderer renderer, float alpha,Color color)
	{
		Color c = color;
		c.a = alpha;
		renderer.color = c;
	}

	public int getInstanceID()
	{
		return GetInstanceID ();
	}

}
