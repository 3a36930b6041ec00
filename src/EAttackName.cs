/*
 * Named attack moves, with None as the zero default value.
 */
using UnityEngine;

public enum EAttackName
{
	None,
	LightPunch01,
	LightPunch02,
	LightPunch03,
	HeavyPunch01,
	HeavyPunch02,
	ArmChop01,
	ArmChop02,
	ArmHook01,
}
