using System;
using UnityEngine;

/// <summary>
/// The monsters page of the collection screen: a monster shows once it has been met.
/// </summary>
public class CollectionMonsterManager : MonoBehaviour
{
	/// <summary>
	/// Hero 0's monsters (1001..) first, then the others' (1101.. at index 11..), as NewMonster lays them out.
	/// </summary>
	public GameObject[] monsters;

	public void InitMonsters()
	{
		DataManager dm = gameManager.Instance._dataManager;
		foreach (MonsterType type in Enum.GetValues(typeof(MonsterType)))
			SetMonsterVisiable(type, dm.IsMonsterSpawned(type));
	}

	public void SetMonsterVisiable(MonsterType type, bool visible)
	{
		int index = type < MonsterType.Onion1 ? type - MonsterType.Tomato1 : type - MonsterType.Onion1 + 11;
		if (index >= 0 && index < monsters.Length)
			monsters[index].SetActive(visible);
	}
}
