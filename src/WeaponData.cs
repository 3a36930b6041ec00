/*
 * Component holding a weapon's damage range and mass as inspector values.
 */
using UnityEngine;

public class WeaponData : MonoBehaviour
{
    public float m_MinDamage;
    public float m_MaxDamage;
    public float m_Mass;
}
