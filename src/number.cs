using UnityEngine;

/// <summary>
/// A number shown as digit sprites under this object.
/// </summary>
public class number : MonoBehaviour
{
	public void setNumber(int n)
	{
		CommonMethods.DspNumNGUI(n, transform, false);
	}
}
