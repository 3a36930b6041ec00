/*
 * Prefab part names: two numbered variants each for head, core, arm and leg.
 */
using UnityEngine;

public enum EPrefabPartName
{
	None,
	Head01,
	Head02,
	Core01,
	Core02,
	Arm01,
	Arm02,
	Leg01,
	Leg02
}
