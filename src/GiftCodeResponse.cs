/// <summary>
/// Gift-code reply; its command matches GiftCodeRequest's protocol 105.
/// </summary>
public class GiftCodeResponse : CommBean
{
	public  int result ;
	public string value ;
	public int command = ProtocolDefine.P105_GiftCode;
	public GiftCodeResponse ()
	{
	}
}
