/*
 * Serializable head part record; among the part records, only this one carries a chip slot count.
 */
using UnityEngine;

[System.Serializable]
public struct HeadDataStruct
{
	public EPartSlot m_PartType;
	public EHead m_HeadIndex;
	public string m_Name;
	public int m_HP;
	public int m_Energy;
	public int m_Weight;
	public int m_ChipSlotCount;
	public int m_StatPointAmount;
}
