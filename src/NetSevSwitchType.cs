/// <summary>
/// Server switches; the value is the switchType sent in ServerSwitchRequest.
/// </summary>
public enum NetSevSwitchType
{
	CashActivity = 1,
	SlotStage = 2,
	GiftExchane = 3,
	PopGift = 4,
	TimeLimit_6Zhe = 5,
	TimeLimit_7Zhe = 6,
	TimeLimit_8Zhe = 7,
	FirtCharge = 8
}
