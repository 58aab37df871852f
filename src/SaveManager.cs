using UnityEngine;

/// <summary>
/// The records that XML.cs writes to and reads from the save files.
/// </summary>
public class SaveManager
{
	/// <summary>
	/// One coin or item lying on the board.
	/// </summary>
	public class ItemSaveInfo
	{
		public EItemSpVaule _type;
		public Vector3 _position;
		public Quaternion _rotation;
		public Vector3 _scale;

		public ItemSaveInfo(EItemSpVaule type, Vector3 position, Quaternion rotation, Vector3 scale)
		{
			_type = type;
			_position = position;
			_rotation = rotation;
			_scale = scale;
		}
	}

	/// <summary>
	/// One monster on the board and the name of the object it sits under.
	/// </summary>
	public class MonsterSaveInfo
	{
		public MonsterType _type;
		public string _parentName;

		public MonsterSaveInfo(MonsterType type, string parentName)
		{
			_type = type;
			_parentName = parentName;
		}
	}

	/// <summary>
	/// How many of one suit piece (tbl_suit id) are owned.
	/// </summary>
	public class SuitSaveInfo
	{
		public int _id;
		public int _count;

		public SuitSaveInfo(int id, int count)
		{
			_id = id;
			_count = count;
		}
	}

	/// <summary>
	/// How many gems of one kind are owned.
	/// </summary>
	public class GemSaveInfo
	{
		public GemType _type;
		public int _count;

		public GemSaveInfo(GemType type, int count)
		{
			_type = type;
			_count = count;
		}
	}
}
