using LitJson;

public class BeatDataResponse : CommBean
{
	public  int command=200;
}
