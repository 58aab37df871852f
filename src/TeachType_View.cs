/// <summary>
/// Slide tutorials; the names are PlayerPrefs keys ("TeachView_" + name).
/// </summary>
public enum TeachType_View
{
	Data,
	KillMon_coin,
	FirstBoss,
	KillMon_LaBa,
	SwitchScene,
	SlideToStage
}
