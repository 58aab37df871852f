/*
 * Shows one sign-in slot: SetData fills in the icon and the day and reward numbers, and Sign swaps
 * the unsigned view for the signed one.
 */
using UnityEngine;

public class SingleSign : MonoBehaviour
{

    public GameObject unsign;
    public GameObject signed;
    public UISprite _sprite;
    public Transform numDay;
    public Transform numReward;



    public void Sign()
    {
        // Nothing in this class switches the slot back to unsigned.
        unsign.SetActive(false);
        signed.SetActive(true);

    }

    public void SetData(int day ,int rewardCount,string icon)
    {
        _sprite.spriteName = icon;

        // The day number is right-aligned and the reward count left-aligned.
        CommonMethods.DspNumNGUI(day, numDay, false, NumAlignType.Right, 15);//第几天
        CommonMethods.DspNumNGUI(rewardCount, numReward, false, NumAlignType.Left, 18);//奖励数目



    }

}
