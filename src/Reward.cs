using UnityEngine;

/// <summary>
/// A panel of the scene that the scripts only hold a reference to.
/// </summary>
public class Reward : MonoBehaviour
{
}
