/*
 * Shows one of three icons according to a count's size band.
 */
using UnityEngine;

public class numIcon: MonoBehaviour
{
	public GameObject[] icons;
	private int itemCount;
	
	public int minIcon_CountLimit=100;
	public int middleIcon_CountLimit=200;
	
	
	public void UpdateIcon(int count)
	{
		itemCount=count;
		HideAllIcon();
		// Both limits are inclusive. With the defaults, 100 shows icon 0, 150 shows icon 1 and 201
		// shows icon 2, so the array needs at least three entries.
		if(itemCount<=minIcon_CountLimit)
		{
			icons[0].SetActive(true);	
		}
		else if(itemCount<=middleIcon_CountLimit)
		{
			icons[1].SetActive(true);	
		}
		else
		{
			icons[2].SetActive(true);	
		}	
	}
	
	private void HideAllIcon()
	{
		foreach(GameObject g in icons)
		{
			g.SetActive(false);
		}			
	}		
}
