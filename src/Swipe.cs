/*
 * Holds the screen-space start and end points and times of one swipe.
 */
using UnityEngine;

public class Swipe
{
	public Vector3 end;

	public float endTime;

	public Vector3 start;

	public float startTime;

	public override string ToString()
	{
		return string.Format("[Swipe (start:{0}, end:{1}]", start, end);
	}
}
