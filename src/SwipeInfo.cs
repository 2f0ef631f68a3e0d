/*
 * Serialized thresholds for the minimum swipe distance and the double-tap window.
 */
using System;
using UnityEngine;

[Serializable]
public class SwipeInfo
{
	public float DistanceMin = 0.1f;

	public float DoubleTapDuration = 0.3f;
}
