/// <summary>
/// Request for protocol P102_SpinResult, carrying the account and user ids and a pass-through
/// string.
/// </summary>
public class SpinResultRequest : CommBean
{
	public  long sid ;     //账号ID
	public  long uid ;     //用户ID
	public  string other ;      //透传字段
	public int command = ProtocolDefine.P102_SpinResult;

	public SpinResultRequest ()
	{
	}
}
