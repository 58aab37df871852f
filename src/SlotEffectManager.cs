using UnityEngine;

/// <summary>
/// The slot stage's effects. There is no renderer here, so each effect writes what it plays to
/// the log and keeps it in lastEffect.
/// </summary>
public class SlotEffectManager
{
	static SlotEffectManager inst;
	public static SlotEffectManager Instance { get { return inst ?? (inst = new SlotEffectManager()); } }

	public string lastEffect;

	void Play(string effect)
	{
		lastEffect = effect;
		Debug.Log("effect: " + effect);
	}

	public void PlayEffWave() { Play("wave"); }
	public void PlayCoinSuckup() { Play("coin suck-up"); }
	public void PlayLevelUp(int level, int rewardCount) { Play("level up " + level + ", reward " + rewardCount); }
}
