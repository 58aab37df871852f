using LitJson;


public class BeatDataRequest : CommBean
{
	public  int command=200;
}
