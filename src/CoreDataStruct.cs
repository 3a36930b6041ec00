/*
 * Serializable record of a core part: its slot, core variant, name and integer stats, including
 * weight.
 */
using UnityEngine;

[System.Serializable]
public struct CoreDataStruct
{
	public EPartSlot m_PartType;
	public ECore m_CoreIndex;
	public string m_Name;
	public int m_HP;
	public int m_Energy;
	public int m_Weight;
	public int m_StatPointAmount;
}
