/*
 * Serializable record of a chip part: its slot, chip variant, name, stats and star count.
 */
using UnityEngine;

[System.Serializable]
public struct ChipDataStruct
{
	public EPartSlot m_PartType;
	public EChip m_ChipIndex;
	public string m_Name;
	public int m_HP;
	public int m_Energy;
	public int m_StatPointAmount;
	public int m_StarAmount;
}
