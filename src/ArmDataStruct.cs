/*
 * Serializable record of an arm part: its slot, arm variant, name and integer stats.
 */
using UnityEngine;

[System.Serializable]
public struct ArmDataStruct
{
	public EPartSlot m_PartType;
	public EArm m_ArmIndex;
	public string m_Name;
	public int m_HP;
	public int m_Energy;
	public int m_Weight;
	public int m_StatPointAmount;
}
