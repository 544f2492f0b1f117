using UnityEngine;

/// <summary>
/// Class for platform movement (in level objects)
/// </summary>
public class BasePlatform :MonoBehaviour
{
	public float speed;
	public float destination;
	public float delay;
}
