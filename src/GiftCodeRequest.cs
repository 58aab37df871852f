/// <summary>
/// Gift-code redemption request; its command field tags the JSON with protocol 105.
/// </summary>
public class GiftCodeRequest : CommBean
{
	public  long sid ;
	public  long uid ;
	public string code ;
	public int command = ProtocolDefine.P105_GiftCode;
	public GiftCodeRequest ()
	{
	}
}
