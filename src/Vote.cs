/*
 * Shows a window that asks the player for a rating. Each button records the choice in the data
 * manager and destroys the window, and accepting also opens the platform's rating flow and grants
 * 20 gems.
 */
using UnityEngine;


public class Vote : OrderlyWindow
{
	public Vote()
	{
	}
	
	
	public override void Process()
	{
		// Process is the entry point of OrderlyWindow; it activates the window and replays its
		// scale tween.
		this.gameObject.SetActive(true);
		
		TweenScale ts = this.GetComponent<TweenScale>();
		ts.ResetToBeginning();
		ts.PlayForward();

	}
	
	
	public void OnAcceptBtnClicked()
	{
		gameManager.Instance._dataManager.pinglunFinished = 1;
		PlatformInterface.getInstance().kaipinglun();
		// Unity delays Destroy until the end of the frame, so the gem grant below still runs.
		Destroy(gameObject);
		
		// 给玩家宝石
		gameManager.Instance._dataManager.UpdateGemsNum(20);
		UIManagerForMainScene.Instance.updateGemNumShow(true);
	}
	
	public void OnRefuseBtnClicked()
	{
		gameManager.Instance._dataManager.pinglunRefused = 1;
		Destroy(gameObject);
	}

	public void OnLaterBtnClicked()
	{
		gameManager.Instance._dataManager.dailyPinglunFinished = 1;
		Destroy(gameObject);
	}
}
