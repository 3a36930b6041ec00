/*
 * Arm variants; None is zero, the value of an unset field.
 */
using UnityEngine;

public enum EArm
{
	None,
	Medium,
	Heavy,
	Light,
	Bumblebee
}
