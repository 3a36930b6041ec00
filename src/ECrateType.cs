/*
 * Crate kinds: rarity tiers, one crate per part kind, and a tournament crate.
 */
using UnityEngine;

public enum ECrateType
{
	None,
	Normal,
	Super,
	Mega,
	Ultra,
	Ultimate,
	Omega,
	Core,
	Head,
	Arm,
	Leg,
	Weapon,
	Chip,
	Tournament
}
