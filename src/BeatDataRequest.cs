/*
 * Message bean whose command field carries the P200_BeatData protocol code.
 */
using LitJson;


public class BeatDataRequest : CommBean
{
	public  int command=ProtocolDefine.P200_BeatData;
}
