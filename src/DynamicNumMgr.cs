/*
 * Creates one shared GameObject carrying this component on first use, hands out DynamicAddNum
 * counters through GenItem, and steps every counter once per frame; a counter stays in the list
 * for the manager's lifetime.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps every counter it made once a frame.
/// </summary>
public class DynamicNumMgr : MonoBehaviour
{
	static DynamicNumMgr inst;
	public static DynamicNumMgr Instance
	{
		get
		{
			if (inst == null)
				inst = new GameObject("DynamicNumMgr").AddComponent<DynamicNumMgr>();
			return inst;
		}
	}

	List<DynamicAddNum> items = new List<DynamicAddNum>();

	public DynamicAddNum GenItem()
	{
		DynamicAddNum item = new DynamicAddNum();
		items.Add(item);
		return item;
	}

	void Update()
	{
		foreach (DynamicAddNum item in items)
			item.Step();
	}
}
