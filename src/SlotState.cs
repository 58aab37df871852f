/// <summary>
/// Two values, Free and Moving, that name a slot's state.
/// </summary>
public enum SlotState
{
	Free,
	Moving
}
