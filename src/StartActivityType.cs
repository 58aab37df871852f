/// <summary>
/// Five activity kinds with no values set, so they number from zero.
/// </summary>
public enum StartActivityType
{
	Libao_1RMB,
	Libai_CW,
	DailySign,
	CashReward,
	GiftExchange
}
