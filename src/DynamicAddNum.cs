/// <summary>
/// A counter that reaches its total in steps, one a frame (stepped by DynamicNumMgr).
/// </summary>
public class DynamicAddNum
{
	/// <summary>
	/// curr: the count so far; onceAdd: this step; factor: 1 when counting up to a positive total,
	/// otherwise 0 and curr is relative to what was shown before.
	/// </summary>
	public delegate void UpdateHandler(int curr, int onceAdd, int factor);
	public event UpdateHandler UpdateEvent;

	int curr;
	int remaining;
	int steps = 1;

	public void Begin(int total)
	{
		curr = 0;
		remaining = total;
	}

	/// <summary>
	/// The total is reached in at most step steps.
	/// </summary>
	public void FastestUptate(int step)
	{
		steps = step > 0 ? step : 1;
	}

	public void Step()
	{
		if (remaining == 0)
			return;
		int once = (System.Math.Abs(curr + remaining) + steps - 1) / steps;
		int add = System.Math.Abs(remaining) < once ? remaining : System.Math.Sign(remaining) * once;
		curr += add;
		remaining -= add;
		if (UpdateEvent != null)
			UpdateEvent(curr, add, curr + remaining > 0 ? 1 : 0);
	}
}
