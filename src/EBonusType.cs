/*
 * Bonus kinds: three tiers each of physical and energy attack and defense.
 */
using UnityEngine;
public enum EBonusType
{
	None,
	PhyAtk1,
	PhyAtk2,
	PhyAtk3,
	EnAtk1,
	EnAtk2,
	EnAtk3,
	PhyDef1,
	PhyDef2,
	PhyDef3,
	EnDef1,
	EnDef2,
	EnDef3
}
