/// <summary>
/// Answer to P102_SpinResult, with no field besides the command number.
/// </summary>
public class SpinResultResponse : CommBean
{
	public int command = ProtocolDefine.P102_SpinResult;

	public SpinResultResponse ()
	{
	}
}
