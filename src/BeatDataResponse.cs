/*
 * Response bean carrying the same P200_BeatData command code as the request.
 */
using LitJson;

public class BeatDataResponse : CommBean
{
	public  int command=ProtocolDefine.P200_BeatData;
}
