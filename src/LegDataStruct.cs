/*
 * Serializable leg part record that adds an integer leg type index to the usual stats.
 */
using UnityEngine;

[System.Serializable]
public struct LegDataStruct
{
	public EPartSlot m_PartType;
	public ELeg m_LegIndex;
	public string m_Name;
	public int m_HP;
	public int m_Energy;
	public int m_Weight;
	public int m_LegTypeIndex;
	public int m_StatPointAmount;
}
