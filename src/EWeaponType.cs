/*
 * Weapon categories: physical, energy, projectile, and two kinds of shield.
 */
using UnityEngine;
public enum EWeaponType
{
	None,
	Physical,
	Energy,
	Projectile,
	Shield,
	ENShield
}
