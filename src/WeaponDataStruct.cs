/*
 * Serializable weapon part record: a float damage range, energy and weight, a weapon category, and
 * embedded projectile settings.
 */
using UnityEngine;

[System.Serializable]
public struct WeaponDataStruct
{
	public EPartSlot m_PartType;
	public EPartSlot m_WeaponSlot; // left or right
	public EWeapon m_WeaponIndex;
	public EWeaponType m_WeaponType;
	public string m_Name;
	public float m_MinDamage;
	public float m_MaxDamage;
	public float m_Energy;
	public float m_Weight;
	public int m_StatPointAmount;
	public ProjectileData m_ProjectileData;
}
