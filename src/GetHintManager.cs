using UnityEngine;

public class GetHintManager
{
	static GetHintManager inst;
	public static GetHintManager Instance { get { return inst ?? (inst = new GetHintManager()); } }

	/// <summary>
	/// The offset from the middle of the screen at which a world point is seen, which is where the
	/// tutorial panel points.
	/// </summary>
	public Vector2 ConvertOffset(Vector3 worldPos)
	{
		Vector3 screen = Camera.main != null ? Camera.main.WorldToScreenPoint(worldPos) : worldPos;
		return new Vector2(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f);
	}
}
