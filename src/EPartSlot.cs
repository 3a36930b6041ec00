using UnityEngine;

/// <summary>
/// Weapon covers any weapon, while LWeapon to RShoulderWeapon, Chip2 and Chip3 name exact slots.
/// </summary>
public enum EPartSlot
{
	None,
	Head,
	Core,
	Arm,
	Leg,
	Weapon,
	LWeapon,
	RWeapon,
	LShoulderWeapon,
	RShoulderWeapon,
	Chip,
	ShoulderWeapon, // left/right support for weapons
	Chip2,
	Chip3 // Support for multiple chips
}
