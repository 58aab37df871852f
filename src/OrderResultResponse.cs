public class OrderResultResponse : CommBean
{
	public  int command=101;
	
}
