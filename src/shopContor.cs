using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop panel: a coin page, where gems buy coins, and a gem page.
/// </summary>
public class shopContor : MonoBehaviour
{
	public enum labelType
	{
		COIN,
		GEM
	}

	public delegate void UpdateUIHandler(bool bShake);
	public event UpdateUIHandler UpdateUICoin;
	public event UpdateUIHandler UpdateUIGem;
	public delegate RewardMulti RewardMultiHandler(List<RewardInfo> list, bool toTable, bool showNow);
	public event RewardMultiHandler RewardMultiEvent;

	/// <summary>
	/// Raised once when the shop opens; a listener binds itself again for the next opening.
	/// </summary>
	public System.Action EnableEvt;
	public event System.Action DisableEvt;

	public GameObject coinPage;
	public GameObject gemPage;

	void OnEnable()
	{
		System.Action evt = EnableEvt;
		EnableEvt = null;
		if (evt != null)
			evt();
	}

	void OnDisable()
	{
		if (DisableEvt != null)
			DisableEvt();
	}

	public void setLabel(labelType label)
	{
		coinPage.SetActive(label == labelType.COIN);
		gemPage.SetActive(label == labelType.GEM);
	}

	/// <summary>
	/// Coin page: each gem buys 100 coins, handed out through the reward popup.
	/// </summary>
	public void OnBuyCoinsClicked(int gemCost)
	{
		DataManager dm = SaveDataManager.Instance._dataManager;
		if ((int)dm.gems < gemCost)
		{
			Tooltip.Instance.ShowTip(Words.NotEnoughGem, TooltipType.Button_toShop);
			return;
		}
		dm.UpdateGemsNum(-gemCost);
		if (UpdateUIGem != null) UpdateUIGem(true);
		List<RewardInfo> list = new List<RewardInfo> { new RewardInfo { type = 1, count = gemCost * 100 } };
		if (RewardMultiEvent != null)
			RewardMultiEvent(list, false, true);
		else
		{
			dm.UpdateCoinNum(gemCost * 100);
			if (UpdateUICoin != null) UpdateUICoin(true);
		}
	}

	/// <summary>
	/// Gem page: buys one of the five gem tiers (BuyGem_dollar0_99 to BuyGem_dollar19_99); the
	/// paid answer grants the tier's gems.
	/// </summary>
	public void OnBuyGemsClicked(IAPManager.IapType tier)
	{
		int gems = tierGems[tier - IAPManager.IapType.BuyGem_dollar0_99];
		IAPManager.Instance.BuyIap(tier, () =>
		{
			SaveDataManager.Instance._dataManager.UpdateGemsNum(gems);
			if (UpdateUIGem != null) UpdateUIGem(true);
		});
	}

	static readonly int[] tierGems = { 60, 120, 300, 666, 1388 };
}
