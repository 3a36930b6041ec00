/*
 * Serializable pair of an integer level increment and a float experience ratio.
 */
using UnityEngine;

[System.Serializable]
public struct VisualizedPartLevelUpData {
	public int 	 m_LevelAdd;
	public float m_ExpRatio;
}
