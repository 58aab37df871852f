/// <summary>
/// Carries the order ID that answers OrderIdRequest; both use protocol 100.
/// </summary>
public class OrderIdResponse : CommBean
{
	public  string orderId ;     //订单ID
	public int command = ProtocolDefine.P100_OrderId;

	public OrderIdResponse ()
	{
	}
}
