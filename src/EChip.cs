/*
 * Chip variants; None is zero, so unset chip fields read as None.
 */
using UnityEngine;
public enum EChip
{
	None,
	LeftPunch,
	SpinArm,
	Hook,
	Fishing,
	ShootStance,
	RightPunch ,
	Tornado,
	Typhoon
}
