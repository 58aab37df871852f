using UnityEngine;

/// <summary>
/// A short text that shows for showTime seconds and then goes away by itself.
/// </summary>
public class EasyTip : MonoBehaviour
{
	public UILabel label;
	public float showTime = 2f;

	public void SetText(string text)
	{
		label.text = text;
		gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	void Hide()
	{
		gameObject.SetActive(false);
		Tooltip.Instance.RemoveEasyTip(this);
	}
}
