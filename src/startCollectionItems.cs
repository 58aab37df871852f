/*
 * Pages through item bars so that only one bar and its matching light are visible. The left and
 * right buttons move the index within range, and the arrow buttons hide themselves at either end.
 */
using UnityEngine;

public class startCollectionItems : MonoBehaviour
{
	public GameObject[] itemBars;
	public GameObject[] lights;

	public GameObject leftValidButton;
	public GameObject rightalidButton;
	int  currPageIndex=0;
	
	/// <summary>
	/// Setting the index does not refresh the view; it takes effect at the next SetSate call, such
	/// as the one in Start.
	/// </summary>
	public int CurrIndex
	{
		set 
		{
			currPageIndex = value;
		}
	}
	
	void Start () 
	{
		SetSate();
	}	
	
	public void OnLeftButtonClicked()
	{
		if(currPageIndex > 0)
		{
			currPageIndex --;
			SetSate();
		}
	}
	
	public void OnRightButtonClicked()
	{
		// This stops at the last page, Length - 1, so the index always stays a valid array
		// position.
		if(currPageIndex < itemBars.Length-1)
		{
			currPageIndex ++;
			SetSate();
		}
	}	
	
	public void SetSate()
	{
		// The lights array is indexed with the same index as the item bars, so it needs at least
		// as many entries.
		for(int i = 0;i< itemBars.Length;i++)
		{
			if(currPageIndex == i)
			{
				itemBars[i].SetActive(true);
				lights[i].SetActive(true);
			}
			else
			{
				itemBars[i].SetActive(false);
				lights[i].SetActive(false);
			}
		}
		
		leftValidButton.SetActive(currPageIndex > 0);
		rightalidButton.SetActive(currPageIndex < itemBars.Length-1);
	}
}
