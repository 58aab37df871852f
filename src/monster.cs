/*
 * Holds a monster's type and data, with no behaviour of its own.
 */
using UnityEngine;

public class monster : MonoBehaviour
{
	public MonsterType type;
	public MonsterData data;
}
