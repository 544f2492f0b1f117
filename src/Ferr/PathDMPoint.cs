/*
 * Holds one sampled point on a path: its index, the distance travelled and the fraction of the
 * total.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace Ferr
{
	[Serializable]
	public struct PathDMPoint
	{
		public float distance;
		public float percent;
		public int   index;
		public PathDMPoint(int aIndex, float aDistance, float aPercent)
		{
			distance = aDistance;
			percent = aPercent;
			index = aIndex;
		}
	}
}
