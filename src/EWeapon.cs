/*
 * Weapon variants; None is zero, the value of an unset weapon field.
 */
using UnityEngine;

public enum EWeapon 
{
	None,
	Laser,
	Ball,
	Spinner,
	Katana,
	Rocket,
	MiniMissle,
	Drill,
	ENShield,
	Flamethrower,
	Mortar,
	SpikeBall,
	Axe,
	Sword
}
