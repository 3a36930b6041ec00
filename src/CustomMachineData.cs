/*
 * Serializable snapshot of one assembled machine: its names, level, stars, the enum picked for
 * each part, four weapon and three chip slots, per-weapon attack values, totals and a real-player
 * flag.
 */
using UnityEngine;
[System.Serializable]
public struct CustomMachineData
{
	public string m_Name;
	public string m_OwnerName;
	public int level;
	public int stars;
	public ECore core;
	public EHead head;
	public EArm arm;
	public ELeg leg;
	public EWeapon LWeapon;
	public EWeapon RWeapon;
	public EWeapon LShoulderWeapon;
	public EWeapon RShoulderWeapon;
	public EChip chip;
	public EChip chip2;
	public EChip chip3;
	public int LWeaponAtk;
	public int RWeaponAtk;
	public int LShoulderWeaponAtk;
	public int RShoulderWeaponAtk;
	public int HP;
	public int EN;
	public int ENMax;
	public int AtkTotal;
	public bool isRealPlayerData;
}
