using UnityEngine;

/// <summary>
/// The cash-prize window of the slot stage.
/// </summary>
public class Cashprize : MonoBehaviour
{
	public delegate void EnableHandler();
	public event EnableHandler EnableEvt;

	/// <summary>
	/// The window starts closed; the cash-prize button opens it.
	/// </summary>
	public void Init()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		if (EnableEvt != null)
			EnableEvt();
	}
}
