/// <summary>
/// Guide steps; a step and the one before it are consecutive values (TeachManager takes type - 1).
/// The names are PlayerPrefs keys ("TeachGuide_" + name).
/// </summary>
public enum TeachType_Guide
{
	Suit_use,
	Suit_mix,
	Suit_getSkill,
	Suit_skillPower
}
