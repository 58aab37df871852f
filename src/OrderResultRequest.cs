/// <summary>
/// Asks for an order's result by account, user and order ID, under protocol 101.
/// </summary>
public class OrderResultRequest : CommBean
{
	public  long sid ;     //账号ID
	public  long uid ;     //用户ID
	public  string orderId ;  //订单ID
	public int command = ProtocolDefine.P101_OrderResult;

	public OrderResultRequest ()
	{
	}
}
