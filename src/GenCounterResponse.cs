/// <summary>
/// Account-generation reply carrying login credentials; its command matches GenCounterRequest's
/// protocol 4.
/// </summary>
public class GenCounterResponse : CommBean
{
	public string userName ; 
	public string passwd ;
	public string nickName ;
	public long uid ; 
	public long sid ; //账号ID
	public long servertime ;
	public int command = ProtocolDefine.P4_GenCounter;
	public GenCounterResponse ()
	{
	}
}
