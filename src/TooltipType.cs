/// <summary>
/// Tooltip styles; logicManager and shopContor pass ToShopOrWatchAD and Button_toShop to ShowTip.
/// </summary>
public enum TooltipType
{
	NoButton,
	BuySucess,
	BuyFail,
	Gift4FstNoCoin,
	Button_toShop,
	Button_transStage,
	AlphaVersion,
	TeachBossReward,
	ToShopOrWatchAD
}
