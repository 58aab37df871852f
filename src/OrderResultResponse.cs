/// <summary>
/// Response bean decoded from the order-result reply, tagged with P101_OrderResult.
/// </summary>
public class OrderResultResponse : CommBean
{
	public  int command=ProtocolDefine.P101_OrderResult;
	
}
