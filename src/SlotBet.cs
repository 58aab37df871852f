using UnityEngine;

/// <summary>
/// The three bets of the player's level and which of them is chosen.
/// </summary>
public class SlotBet : MonoBehaviour
{
	public Transform[] betNums;
	public int choose;
	int[] bets = new int[3];

	public int CurrentBet { get { return bets[choose]; } }

	public void SetBetData(int bet1, int bet2, int bet3)
	{
		bets = new int[] { bet1, bet2, bet3 };
		for (int i = 0; i < betNums.Length; i++)
			CommonMethods.DspNumNGUI(bets[i], betNums[i], false, NumAlignType.Center, 14f);
	}

	public void ChooseBet(int index)
	{
		if (SlotManager.currentState == SlotState.Free)
			choose = index;
	}
}
