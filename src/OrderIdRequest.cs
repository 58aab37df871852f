public class OrderIdRequest : CommBean
{
	public  long sid ;     //账号ID
	public  long uid ;     //用户ID
	public  string channel ;    //渠道
	public string iapId;//计费点
	public string iapName;//计费点名字
	public  string rmb;     //价格
	public  int orderLen ;   //payload长度
	public  string other ;      //透传字段
	/// <summary>
	/// Command 100 also tags OrderIdResponse, which returns the order ID.
	/// </summary>
	public int command = ProtocolDefine.P100_OrderId;
	
	public OrderIdRequest ()
	{
	}
}
