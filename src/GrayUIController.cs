using UnityEngine;

/// <summary>
/// Turns NGUI sprites grey and back.
/// </summary>
public class GrayUIController
{
	static GrayUIController inst;
	public static GrayUIController Instance { get { return inst ?? (inst = new GrayUIController()); } }

	/// <summary>
	/// With withButton the sprite's button keeps the grey too, so hovering or pressing it does not
	/// bring its colour back.
	/// </summary>
	public void ChangeUISpriteToGray(UISprite sprite, bool gray, bool withButton = false)
	{
		sprite.color = gray ? Color.gray : Color.white;
		UIButton button = sprite.GetComponent<UIButton>();
		if (withButton && button != null)
			button.defaultColor = sprite.color;
	}
}
