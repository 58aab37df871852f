using UnityEngine;

/// <summary>
/// Raises DisableEvt whenever its object is switched off.
/// </summary>
public class DisableEvent : MonoBehaviour
{
	public delegate void DisableHandler();
	public event DisableHandler DisableEvt;

	void OnDisable()
	{
		if (DisableEvt != null)
			DisableEvt();
	}
}
