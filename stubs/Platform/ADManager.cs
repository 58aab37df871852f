// Stand-in for the advert service: an advert is a blank one, written to the log and reported
// watched at once.
using UnityEngine;

public class ADManager
{
	public enum ADType
	{
		FromNoCoin
	}

	static ADManager inst;
	public static ADManager Instance { get { return inst ?? (inst = new ADManager()); } }

	public void advertisement(ADType type, System.Action onSucceed)
	{
		Debug.Log("advert: a blank advert (" + type + ") was watched");
		if (onSucceed != null)
			onSucceed();
	}
}
