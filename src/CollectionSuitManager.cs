using UnityEngine;

/// <summary>
/// The suits page of the collection screen: a suit is lit once the player has one, with its count.
/// The counts are kept in DataManager.suitData as "id:count/id:count".
/// </summary>
public class CollectionSuitManager : MonoBehaviour
{
	public UISprite[] suitSprites;
	public Transform[] suitNums;

	public void InitSuits()
	{
		DataManager dm = gameManager.Instance._dataManager;
		foreach (SuitBaseData.SuitUnit unit in gameManager.Instance._bdm._suitBaseData.GetSuits(gameManager.Instance._hero))
			LoadSuit(unit, SuitCount(dm.suitData, unit.id));
	}

	public void AddSuit(SuitBaseData.SuitUnit unit)
	{
		DataManager dm = gameManager.Instance._dataManager;
		int count = SuitCount(dm.suitData, unit.id) + 1;
		string entry = unit.id + ":" + (count - 1);
		string data = "/" + dm.suitData + "/";
		data = data.Contains("/" + entry + "/") ? data.Replace("/" + entry + "/", "/" + unit.id + ":" + count + "/") : data + unit.id + ":" + count + "/";
		dm.suitData = data.Trim('/');
		LoadSuit(unit, count);
	}

	public void LoadSuit(SuitBaseData.SuitUnit unit, int count)
	{
		int index = unit.id % 18;
		suitSprites[index].enabled = count > 0;
		CommonMethods.DspNumNGUI(count, suitNums[index], false, NumAlignType.Center, 14f);
	}

	static int SuitCount(string suitData, int id)
	{
		foreach (string entry in suitData.Split('/'))
		{
			string[] parts = entry.Split(':');
			if (parts.Length == 2 && parts[0] == id.ToString())
				return int.Parse(parts[1]);
		}
		return 0;
	}
}
