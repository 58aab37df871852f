using UnityEngine;

public class ProtocolDefine
{

	/// <summary>
	/// Negative codes mark local notifications and errors, kept apart from the positive command
	/// numbers defined below.
	/// </summary>
	public const int COMMOM_MESSAGE = -1; //通用通知
	public const int HEAD_MESSAGE   = -2; //long连接通用通知
	public const int NET_ERROR   = -3; //网络链接失败
	/// <summary>协议200 服务器心跳包   </summary>	
	public const int	P200_BeatData = 200;
	/// <summary>协议1 用户登陆接口   </summary>	
	public const int	P1_UserLogin = 1;
	/// <summary>协议4 帐号生成接口   </summary>	
	public const int	P4_GenCounter = 4;
	public const int P100_OrderId = 100; //获取订单号
	public const int P101_OrderResult = 101; //订单结果
	public const int P102_SpinResult = 102; //转盘结果
	public const int P103_SpinCodeCheck = 103; //点码匹配
	public const int P104_ServerSwitch = 104; //全局参数
	public const int P105_GiftCode = 105; //兑换码
}
