/// <summary>
/// How CommonMethods.DspNumNGUI lines the digits of a number up against its root.
/// </summary>
public enum NumAlignType
{
	Left,
	Right,
	Center
}
