public class UserLoginResponse : CommBean
{
	public long sid ; //账号ID
	public long uid ; //用户ID
	/// <summary>
	/// A refused login comes back with message set and no sid or uid.
	/// </summary>
	public int command = ProtocolDefine.P1_UserLogin;

	public UserLoginResponse ()
	{
	}
}
