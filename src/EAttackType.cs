/*
 * Attack kind, physical or energy, with None as zero.
 */
using UnityEngine;
public enum EAttackType
{
	None,
	PHY,
	EN
}
