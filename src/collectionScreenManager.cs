/*
 * Relays the collection screen's calls to the suit and monster managers.
 */
using UnityEngine;

public class collectionScreenManager : MonoBehaviour
{
	public CollectionSuitManager collectionSuitManager;
	public CollectionMonsterManager collectionMonsterManager;
	
	/// <summary>
	/// Disabling the screen, for example when it is closed, triggers the check for the suit-skill
	/// guide step.
	/// </summary>
	void OnDisable()
	{
		TeachManager.Instance.CheckShowGuideTeach(TeachType_Guide.Suit_getSkill);
	}	
	
	public void AddItem(SuitBaseData.SuitUnit unit)
	{
		collectionSuitManager.AddSuit(unit);
	}
	
	public void LoadSuit(SuitBaseData.SuitUnit unit,int count)
	{
		collectionSuitManager.LoadSuit(unit,count);
	}
	
	/// <summary>
	/// Suits are initialized before monsters.
	/// </summary>
	public void InitData()
	{
		collectionSuitManager.InitSuits();
		
		collectionMonsterManager.InitMonsters();
	}
	
	public void SetUImonsterVisiable(MonsterType type,bool bVisiable)
	{
		collectionMonsterManager.SetMonsterVisiable(type,bVisiable);	
	}
}
