/*
 * Change only x of a local or world position by reading the Vector3, editing it and assigning it
 * back.
 */
using UnityEngine;

public static class TransformExtensions
{
	public static void SetLocalPositionX(this Transform t, float x)
	{
		Vector3 p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}

	public static void SetPositionX(this Transform t, float x)
	{
		Vector3 p = t.position;
		p.x = x;
		t.position = p;
	}
}
