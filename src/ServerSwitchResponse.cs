public class ServerSwitchResponse : CommBean
{
	public int switchType ;//类型1 活动密码		2 TOP密码
	/// <summary>
	/// Zero means on here, so a missing state field reads as on.
	/// </summary>
	public int state;//状态  0[开]		1[关]
	public int command = ProtocolDefine.P104_ServerSwitch;

	public ServerSwitchResponse ()
	{
	}
}
