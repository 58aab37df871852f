/*
 * Builds a 30-day sign-in calendar from the sign table, marks the days already signed from saved
 * data, and drives two rewards: a daily one per sign and a cumulative one at milestone days taken
 * from the table. Init must run first. It loads the table, clones the day cells, collects the
 * milestone day numbers into totalSigns and draws the progress bar through SetTatalSignedUI. The
 * button handlers then update the shared SaveDataManager counters (signedConuter, dailySigned,
 * totalSignedReward), raise DailySignRewardEvent or TotalSignRewardEvent, redraw the bar and hide
 * this panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sign : MonoBehaviour
{
	/// <summary>
	/// Grid spacing for the day cells: offsetX steps across 5 columns and the negative offsetY
	/// moves each new row down.
	/// </summary>
	const float offsetY = -120;
	const float offsetX = 103;
	
	public GameObject singleSign;
	
    public Transform numSigned;
    public Transform numTarget;
    public UISlider totalSignedProgress;
	
	/// <summary>
	/// Fixed at 30 cells; days.Length is the cap checked by both Init and OnSignButtonClicked.
	/// </summary>
	private SingleSign[] days = new SingleSign [30];
	/// <summary>
	/// 1-based day numbers at which a cumulative reward becomes claimable, in the order the table
	/// yields its entries.
	/// </summary>
	private List<int> totalSigns = new List<int>();
	
    public UISprite signBtn;
    public UISprite totalSignBtn;

    public delegate void RewardHandler(int day);
    public event RewardHandler DailySignRewardEvent;
    public event RewardHandler TotalSignRewardEvent;

	public void Init()
	{
        string filePath = Application.streamingAssetsPath + "/Config/Android/EN/";
        // Entries are then read by the keys 0 to 29, so the table must contain all of those keys
        // or the indexing below throws.
        Tabletbl_sign.Instance().Load(filePath + "tbl_sign.dat", true);
		Dictionary<int, TableItemtbl_sign> data = Tabletbl_sign.Instance().AllData();

		int signedConuter = SaveDataManager.Instance._dataManager.signedConuter;
		for(int i = 0; i < 30; i++)
		{
			GameObject singleDay = Instantiate(singleSign);
			SingleSign singleDayScript = singleDay.GetComponent<SingleSign>();
            singleDayScript.SetData(i + 1, data[i].m_count, data[i].m_icon);
			// Clones go under the template's parent so they share its container; the template
			// itself is only cloned.
			singleDay.transform.parent = singleSign.transform.parent;
			// Example: i = 7 gives column 7 % 5 = 2 and row 7 / 5 = 1, so x = 206 and y = 20 - 120
			// = -100.
			singleDay.transform.localPosition = new Vector3(offsetX * (i % 5), 20 + offsetY * (i / 5), 0);
			singleDay.transform.localScale = Vector3.one;
            // Icons whose result type is neither 1 nor 6 are drawn at 0.7 scale.
            if (data[i].m_resulttype != 6 && data[i].m_resulttype != 1)
            {
                singleDayScript._sprite.transform.localScale = Vector3.one * 0.7f;
            }
			singleDay.SetActive(true);
			
			days[i] = singleDay.GetComponent<SingleSign>();
			// Indices below the saved counter show as signed; a counter of 3 marks days 1 to 3.
			if(i < signedConuter)
			{
				days[i].Sign();
			}
		}

        foreach (var v in data)
        {
            if (v.Value.m_totalresulttype != 0)
            {
                // Converts the 0-based table key to a day number, so key 6 becomes milestone day
                // 7.
                totalSigns.Add(v.Key + 1);
            }
        }

        SetTatalSignedUI();
		// With all 30 days signed, dailySigned is forced to 1, so the sign button turns gray and a
		// further click only shows the tooltip.
		if(SaveDataManager.Instance._dataManager.signedConuter >= days.Length)
		{
			SaveDataManager.Instance._dataManager.dailySigned = 1;
		}
		if(SaveDataManager.Instance._dataManager.dailySigned == 1)
		{
			GrayUIController.Instance.ChangeUISpriteToGray(signBtn, true, true);
		}
	}

	/// <summary>
	/// Picks the first milestone above the claimed one and shows progress inside the segment that
	/// runs from the previous milestone to it. Example: milestones 7 and 15, claimed 7, signed 11
	/// gives lastTarget 7, value (11 - 7) / (15 - 7) = 0.5 and label x = 0.5 * 280 + 20 = 160. If
	/// no milestone lies above the claimed value, the loop leaves the slider as it was.
	/// </summary>
	void SetTatalSignedUI()
	{
        int signedConuter = SaveDataManager.Instance._dataManager.signedConuter;
        int totalSignedReward = SaveDataManager.Instance._dataManager.totalSignedReward;

        for (int i = 0; i < totalSigns.Count; i++)
        {
            if (totalSignedReward < totalSigns[i])
            {
                int lastTarget = 0;
                if (i > 0)
                {
                    lastTarget = totalSigns[i - 1];
                }
                // The counter label never shows more than the current target.
                int numTargetValue = Mathf.Min(signedConuter, totalSigns[i]);
                CommonMethods.DspNumNGUI(numTargetValue, numSigned, false, NumAlignType.Center, 18f);
                CommonMethods.DspNumNGUI(totalSigns[i], numTarget, false, NumAlignType.Center, 32f);
                totalSignedProgress.value = (float)(signedConuter - lastTarget) / (float)(totalSigns[i] - lastTarget);
                float numSignedPosX = totalSignedProgress.value * 280f + 20f;
                // Keeps the label inside the bar: a full bar gives 300, clamped to 260.
                numSignedPosX = Mathf.Min(260f, numSignedPosX);
                numSigned.parent.SetLocalPositionX( numSignedPosX );
                break;
            }
        }
        // 30 is treated as the last milestone; once it is claimed the bar is pinned at 30/30 and
        // the button stays gray.
        if (totalSignedReward >= 30)
        {
            GrayUIController.Instance.ChangeUISpriteToGray(totalSignBtn, true, true);
            CommonMethods.DspNumNGUI(30, numSigned, false, NumAlignType.Center, 18f);
            CommonMethods.DspNumNGUI(30, numTarget, false, NumAlignType.Center, 32f);
            totalSignedProgress.value = 1;
            float numSignedPosX = totalSignedProgress.value * 280f + 20f;
            numSignedPosX = Mathf.Min(260f, numSignedPosX);
            numSigned.parent.SetLocalPositionX( numSignedPosX );
        }
        else
        {
            // The cumulative button is clickable only when the current segment is full, using the
            // value the loop just set.
            if (totalSignedProgress.value < 1)
            {
                GrayUIController.Instance.ChangeUISpriteToGray(totalSignBtn, true, true);
            }
            else
            {
                GrayUIController.Instance.ChangeUISpriteToGray(totalSignBtn, false, true);
            }
        }
	}
	
	/// <summary>
	/// Whether the milestone is reached is judged from the slider value, so SetTatalSignedUI must
	/// have run since the counters last changed.
	/// </summary>
	public void OnTotalSignedRewardButtonClicked()
	{
        int totalSignedReward = SaveDataManager.Instance._dataManager.totalSignedReward;
		if(totalSignedReward >= 30)
		{
			Tooltip.Instance.ShowEasyTip( Words.AlreadyReward );
		}
		else if(totalSignedProgress.value >= 1)
		{
			for (int i = 0; i < totalSigns.Count; i++)
			{
				if(totalSignedReward < totalSigns[i])
				{
					// Storing the milestone as claimed makes the next segment start from it;
					// TotalReward receives it 0-based, so day 7 is passed as 6.
					SaveDataManager.Instance._dataManager.totalSignedReward = totalSigns[i];
					TotalReward(totalSigns[i]-1);
					break;
				}
			}
			
			SetTatalSignedUI();
			gameObject.SetActive(false);
		}
		else
		{
			Tooltip.Instance.ShowEasyTip( "فشلت في اكمال المهمة!" );
		}
	}
	
	/// <summary>
	/// Signs the cell at index signedConuter, which is the first unsigned day, and passes that
	/// 0-based index to the reward before the counter is incremented.
	/// </summary>
	public void OnSignButtonClicked()
	{
		if(SaveDataManager.Instance._dataManager.dailySigned == 0)
		{
			int signedConuter = SaveDataManager.Instance._dataManager.signedConuter;
			if(signedConuter < days.Length)
			{
				days[signedConuter].Sign();
				this.Reward(signedConuter);
				SaveDataManager.Instance._dataManager.signedConuter++;
				SaveDataManager.Instance._dataManager.dailySigned = 1;
				// This label is overwritten right after by SetTatalSignedUI with min(counter,
				// target).
				CommonMethods.DspNumNGUI(SaveDataManager.Instance._dataManager.signedConuter, numSigned, false, NumAlignType.Center, 18f);
				SetTatalSignedUI();
				GrayUIController.Instance.ChangeUISpriteToGray(signBtn, true, true);
				gameObject.SetActive(false);
			}
		}
		else
		{
			Tooltip.Instance.ShowEasyTip( "قد انتهيت التسجيل اليوم!" );
		}
	}

    /// <summary>
    /// The null check lets signing proceed when nothing is subscribed.
    /// </summary>
    void Reward(int day)
    {
        if (DailySignRewardEvent != null)
        {
            DailySignRewardEvent(day);
        }
    }

    void TotalReward(int totalDay)
    {
        if (TotalSignRewardEvent != null)
        {
            TotalSignRewardEvent(totalDay);
        }
    }
}
