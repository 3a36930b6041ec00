/*
 * Leg variants, in the same order as the core, head and arm enums.
 */
using UnityEngine;

public enum ELeg
{
	None,
	Medium,
	Heavy,
	Light,
	Bumblebee
}
