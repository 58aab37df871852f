/*
 * Runs a single-instance popup with two modes. ShowTip shows a full tip: it sets the label, plays
 * a scale tween, picks the visible buttons by TooltipType and pauses the game. ShowEasyTip shows
 * only a short text and keeps the full-tip widgets hidden. When a button is clicked,
 * OnGetBtnClicked acts on the stored type, often deferring that action until queued orderly
 * windows have been shown. Whether `widgets` is active is the flag that tells the two modes apart.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tooltip : MonoBehaviour {
	/// <summary>
	/// Set both in the constructor and in Awake, so Instance is available even while the popup
	/// object is inactive.
	/// </summary>
	private static Tooltip inst;
	
	/// <summary>
	/// Remembered by SetType so that OnGetBtnClicked can later choose the action for the tip
	/// currently shown.
	/// </summary>
	private TooltipType _type;
	
	public UILabel content;
	
	public GameObject button_get;

	public GameObject button_tans;

	public GameObject button2;

	public GameObject buttonFree;	
	public GameObject tomatoIcon;	
	public GameObject closeBtn;
	
	public GameObject widgets;
	
	private TweenScale ts;

	// EasyTip
	public GameObject easytip;
	/// <summary>
	/// Nothing in this class reads or writes the map.
	/// </summary>
	private Dictionary<GameObject, EasyTip> easyTipMap = new Dictionary<GameObject, EasyTip>();

	public static Tooltip Instance {
		get {
			return inst;
		}
	}

	/// <summary>
	/// MonoBehaviour instances are created by the engine, so this constructor runs on the engine
	/// side before Awake.
	/// </summary>
	Tooltip()
	{
		inst=this;
	}
	
	// Use this for initialization
	void Awake () 
	{
		inst=this;
		// The tween is cached here, and ShowTip fetches it again if it is still null.
		ts = GetComponent<TweenScale>();
		widgets.SetActive (false);
		// The popup starts hidden, and ShowTip or ShowEasyTip must activate it.
		gameObject.SetActive(false);
	}
	
	void HideAll()
	{
		// This resets only the optional controls that SetType turns on, so no button from a
		// previous tip stays visible; `buttonFree` is not touched.
		button_get.SetActive(false);
		button_tans.SetActive(false);
		button2.SetActive(false);	
		tomatoIcon.SetActive(false);	
		closeBtn.SetActive(false);
	}
	
	// Type
	void SetType(TooltipType type)
	{
		_type = type;
		HideAll();
		
		// Types that are not listed here, and AlphaVersion, keep every optional button hidden.
		switch(_type)
		{
			case TooltipType.NoButton:
			case TooltipType.BuySucess:
			case TooltipType.BuyFail:
				closeBtn.SetActive(true);
				break;
			case TooltipType.Gift4FstNoCoin:
				button_get.SetActive(true);
			// The tomato icon appears only when the current hero id equals HeroId.TOMATO.
			if(gameManager.Instance._hero == (int)HeroId.TOMATO){
				tomatoIcon.SetActive(true);				
			}else{
				tomatoIcon.SetActive(false);					
			}
				break;	
			case TooltipType.Button_toShop:
				button_get.SetActive(true);	
				closeBtn.SetActive(true);
			break;
		
			case TooltipType.Button_transStage:
				button_tans.SetActive(true);
				closeBtn.SetActive(true);
				break;

			case TooltipType.AlphaVersion:
			// AlphaVersion also stops time, because it sets Time.timeScale to 0, on top of the
			// pause that ShowTip applies.
			gameManager.Instance.Pause();
			Time.timeScale=0;
			break;
			
			case TooltipType.TeachBossReward:
			button_get.SetActive(true);
			break;

			case TooltipType.ToShopOrWatchAD:
			button2.SetActive(true);
			break;
		}
	}
	
	public void ShowTip(string strContent,TooltipType type = TooltipType.NoButton)
	{ 
		// Both branches return, so any call made while the popup is already active is ignored,
		// whatever its type; the first tip stays until the object is deactivated.
		if(gameObject.activeSelf && _type == type)
			return;
		else if(gameObject.activeSelf)
			return;
		
		gameObject.SetActive(true);
		widgets.SetActive(true);
		if(content != null)
			content.text = strContent;	
			
		if(ts == null){
			ts = GetComponent<TweenScale>();	
		}
		
		// The tween is rewound before it plays, so every show starts the scale animation from its
		// first frame.
		ts.ResetToBeginning();
		ts.PlayForward();
		// SetType runs after the object is activated, and its HideAll call resets the buttons left
		// from the previous tip.
		SetType(type);
		
		if(gameManager.Instance != null)
			gameManager.Instance.Pause();
	}	
	
	public void OnFreeBtnClicked()
	{
		ADManager.Instance.advertisement(ADManager.ADType.FromNoCoin,PlayADSucceed);	
	}
	
	public void PlayADSucceed()
	{
		// Builds a one-item reward list of type 1 with a count of 30 and hands it to the
		// main-scene reward display.
		List<RewardInfo> rewards = new List<RewardInfo>();
		
		RewardInfo info = new RewardInfo();
		info.type = 1;
		info.count = 30;
		
		rewards.Add(info);
		
		RewardMulti reward = UIManagerForMainScene.Instance.MultiReward(rewards,
			
			false,true);
		
		// Records one more daily ad reward before the popup is hidden.
		gameManager.Instance._dataManager.UpdataDailyADRewardNum_shop(1);	
		
		gameObject.SetActive(false);
	}
	
	public void OnTransStageBtnClicked()
	{
		gameManager.Instance.SwitchScene();	
	}
	
	public void OnGetBtnClicked()
	{
		// This handler does not hide the popup itself. The NoButton, BuySucess and BuyFail types
		// do nothing here.
		switch(_type)
		{
			case TooltipType.NoButton:
			break;
			
			case TooltipType.Gift4FstNoCoin:
			
			// If orderly windows are still queued, the gift is registered as an after-window
			// action, so it runs once they are done.
			if(UIManagerForMainScene.Instance.HasOrderlyWindowToShow())
				UIManagerForMainScene.Instance.AddAfterWndAction(logicManager.Instance.Gift4FirstNoCoin);
			else
				logicManager.Instance.Gift4FirstNoCoin();			
			break;	
			
			case TooltipType.Button_toShop:
			case TooltipType.ToShopOrWatchAD:
			
			// The null check lets this branch run outside the main scene, where ShowShop falls
			// back to UIManager.
			if(UIManagerForMainScene.Instance != null && UIManagerForMainScene.Instance.HasOrderlyWindowToShow())
				UIManagerForMainScene.Instance.AddAfterWndAction(ShowShop);
			else
				ShowShop();
				
			break;
			
			case TooltipType.TeachBossReward:
			// The tutorial boss reward adds 500 coins and then refreshes the coin display.
			gameManager.Instance._dataManager.UpdateCoinNum(500);	
			UIManagerForMainScene.Instance.updateCoinsNumShow(true);
			break;
			
			case TooltipType.Button_transStage:
			OnTransStageBtnClicked();	
				break;	
				
			case TooltipType.BuySucess:
				break;

			case TooltipType.BuyFail:
				break;
		}
		
		// 检查延迟显示提示框
		if (UIManagerForMainScene.Instance != null)
			UIManagerForMainScene.Instance.CheckAfterWndAction();
	}
	
	public void ShowShop()
	{
		// The shop is chosen by matching the label text exactly against two fixed strings. Any
		// other text opens nothing, and the UIManager branch is used only when the main-scene
		// manager is absent.
		if(UIManagerForMainScene.Instance != null)
		{
			if(content.text == "نقص الجواهر، انقر لتحصل علي أكثر!")
				UIManagerForMainScene.Instance.ShowGemShop();
			else if(content.text == "نقص النقود، انقر لتحصل علي أكثر! ")
				UIManagerForMainScene.Instance.ShowCoinShop();
		}
		else if(UIManager.Instance != null)
		{
			if(content.text == "نقص الجواهر، انقر لتحصل علي أكثر!")
				UIManager.Instance.OnAddGemButtonClicked();
			else if(content.text == "نقص النقود، انقر لتحصل علي أكثر! ")
				UIManager.Instance.OnAddCoinButtonClicked();
		}
	}
	
	public void ShowEasyTip(string content)
	{
		gameObject.SetActive(true);
		// The full-tip widgets stay off, so RemoveEasyTip can later tell that no full tip is up.
		widgets.SetActive (false);
		easytip.GetComponent<EasyTip>().SetText(content);
	}
	
	public void RemoveEasyTip(EasyTip etip){
		// The tooltip is hidden again unless a full tip is up.
		if(!widgets.activeSelf)
			gameObject.SetActive(false);
	}
}
