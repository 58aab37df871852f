using UnityEngine;

public static class CommonMethods
{
	/// <summary>
	/// Draws a number under root as one digit sprite per character ("num_0".."num_9", "num_-"),
	/// size units apart and aligned to the root as asked; a shake replays the root's scale tween.
	/// </summary>
	public static void DspNumNGUI(int num, Transform root, bool bShake, NumAlignType align = NumAlignType.Left, float size = 20f)
	{
		string text = num.ToString();
		float first = align == NumAlignType.Left ? 0 : align == NumAlignType.Right ? -(text.Length - 1) * size : -(text.Length - 1) * size / 2;
		for (int i = 0; i < Mathf.Max(text.Length, root.childCount); i++)
		{
			Transform digit = root.Find("digit" + i);
			if (i >= text.Length)
			{
				if (digit != null)
					digit.gameObject.SetActive(false);
				continue;
			}
			if (digit == null)
			{
				GameObject go = new GameObject("digit" + i);
				go.AddComponent<UISprite>();
				digit = go.transform;
				digit.parent = root;
			}
			digit.gameObject.SetActive(true);
			digit.GetComponent<UISprite>().spriteName = "num_" + text[i];
			digit.localPosition = new Vector3(first + i * size, 0, 0);
		}
		TweenScale ts = root.GetComponent<TweenScale>();
		if (bShake && ts != null)
		{
			ts.ResetToBeginning();
			ts.PlayForward();
		}
	}

	/// <summary>
	/// The folder the saves are written to.
	/// </summary>
	public static string GetRootPath()
	{
		return Application.persistentDataPath;
	}

	/// <summary>
	/// A frozen panel's buttons take no taps.
	/// </summary>
	public static void SetUIPanelFrozen(GameObject panel, bool frozen)
	{
		foreach (UIButton button in panel.GetComponentsInChildren<UIButton>())
			button.isEnabled = !frozen;
	}
}
