using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class for checking if bin is empty
/// </summary>
public class BinSensor : MonoBehaviour {
	
	private List<Collider2D> bagsInside = new List<Collider2D>();


	private void OnTriggerEnter2D(Collider2D coll)
	{
		// Only colliders tagged obj count as bags.
		if (coll.gameObject.CompareTag ("obj")) {
			if (!bagsInside.Contains (coll)) {
				bagsInside.Add (coll);
			}
		}
	}

	private void OnTriggerExit2D(Collider2D coll)
	{
		if (coll.gameObject.CompareTag ("obj")) {
			if (bagsInside.Contains (coll)) {
				bagsInside.Remove (coll);
			}
		}
	}

	/// <summary>
	/// Determines whether bin is empty
	/// </summary>
	/// <returns><c>true</c> if bin is empty; otherwise, <c>false</c>.</returns>
	public bool binIsEmpty()
	{
		// A bag destroyed while inside never triggers exit, so it stays counted.
		return bagsInside.Count == 0;
	}
}
