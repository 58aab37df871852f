/*
 * Caches the label and writes its current text back to it on Awake.
 */
using UnityEngine;

public class abraicFucking : MonoBehaviour {

	UILabel uilable;

	void Awake()
	{
		uilable = GetComponent<UILabel>();
		uilable.text = uilable.text;
	}	


	void Start () 
	{
	}
	
	void Update () {
	
	}
}
