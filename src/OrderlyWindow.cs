using UnityEngine;

/// <summary>
/// A popup that waits in the window queue of UIManager / UIManagerForMainScene and is shown one at
/// a time by Process.
/// </summary>
public class OrderlyWindow : MonoBehaviour
{
	public virtual void Process()
	{
		gameObject.SetActive(true);
	}

	public virtual void OnClicked()
	{
		gameObject.SetActive(false);
	}

	public virtual void AddItem(monster item)
	{
	}
}
