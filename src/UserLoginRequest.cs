public class UserLoginRequest : CommBean
{
	public  long sid ;//  多账号标记
	public  string userName ; //用户名
	public  string passwd ; //密码
	public  string otherName ; //昵称
	public  int lang ; // 语言。0:中文 1:英文 2:法文 3:德文
	public  string version ; //包版本号
	public  string channel ; //渠道
	public  string device ; //设备
	public  string os ; //手机系统
	/// <summary>
	/// A public instance field, so every login request carries its protocol id.
	/// </summary>
	public int command = ProtocolDefine.P1_UserLogin;

	public UserLoginRequest ()
	{
	}
}
