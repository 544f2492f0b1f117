/*
 * Abstract MonoBehaviour base whose subclasses react to a button being activated or deactivated.
 */
using UnityEngine;

public abstract class BaseActivatedFeature: MonoBehaviour
{
	public abstract void onButtonActivated();
	public abstract void onButtonDeactivated();
}
