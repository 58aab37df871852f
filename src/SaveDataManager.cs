using UnityEngine;

/// <summary>
/// Sits on the Prefab/SaveDataManager resource and owns the save data; it is kept across scenes.
/// </summary>
public class SaveDataManager : MonoBehaviour
{
	public static SaveDataManager Instance;

	public DataManager _dataManager;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Init()
	{
		_dataManager = new DataManager();
		_dataManager.Load();
	}
}
