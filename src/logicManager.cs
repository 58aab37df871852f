using UnityEngine;

/// <summary>
/// The coin-pusher stage's rules: where coins leave the board, and the one-time gift when the
/// coins run out.
/// </summary>
public class logicManager : MonoBehaviour
{
	public enum coinDestroyAreaType
	{
		map,
		main,
		twoFlanks
	}

	static logicManager inst;
	public static logicManager Instance { get { return inst; } }

	public float avertiseDelay = 1f;

	void Awake()
	{
		inst = this;
	}

	/// <summary>
	/// A window that opens holds back the pending offer of the shop or an advert.
	/// </summary>
	public void CancelAvertiseDelay()
	{
		CancelInvoke("ShowAvertise");
	}

	/// <summary>
	/// The first time a hero runs out of coins: 7 gems for hero 0, 300 coins for hero 1. After
	/// that the shop or an advert is offered instead.
	/// </summary>
	public void Gift4FirstNoCoin()
	{
		DataManager dm = gameManager.Instance._dataManager;
		int hero = gameManager.Instance._hero;
		if (dm.gift4FstNoCoin[hero] == 1)
		{
			Invoke("ShowAvertise", avertiseDelay);
			return;
		}
		dm.gift4FstNoCoin[hero] = 1;
		if (hero == (int)HeroId.TOMATO)
		{
			dm.UpdateGemsNum(7);
			UIManagerForMainScene.Instance.updateGemNumShow(true);
		}
		else
		{
			dm.UpdateCoinNum(300);
			UIManagerForMainScene.Instance.updateCoinsNumShow(true);
		}
		dm.SaveUserInfo();
	}

	void ShowAvertise()
	{
		Tooltip.Instance.ShowTip(Words.NotEnoughCoin, TooltipType.ToShopOrWatchAD);
	}
}
