/*
 * Core variants, in the same member order as the arm, head and leg enums.
 */
using UnityEngine;

public enum ECore
{
	None,
	Medium,
	Heavy,
	Light,
	Bumblebee
}
