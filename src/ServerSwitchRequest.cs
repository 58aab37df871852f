public class ServerSwitchRequest : CommBean
{
	public  long sid ;//  多账号标记
	public  long uid ;     //用户ID
	public  string channel ; //渠道
	public int switchType ;//类型1 活动密码		2 TOP密码
	/// <summary>
	/// The response carries the same switchType field and command 104.
	/// </summary>
	public int command = ProtocolDefine.P104_ServerSwitch;

	public ServerSwitchRequest ()
	{
	}
}
