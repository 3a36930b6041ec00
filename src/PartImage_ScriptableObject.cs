using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprite lists for each part category.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class PartImage_ScriptableObject : ScriptableObject
{
    /// <summary>
    /// Weapon
    /// </summary>
    public List<Sprite> m_WeaponImageList;

    /// <summary>
    /// Chip
    /// </summary>
    public List<Sprite> m_ChipImageList;

    /// <summary>
    /// Core
    /// </summary>
    public List<Sprite> m_CoreImageList;

    /// <summary>
    /// Head
    /// </summary>
    public List<Sprite> m_HeadImageList;

    /// <summary>
    /// Arm
    /// </summary>
    public List<Sprite> m_ArmImageList;

    /// <summary>
    /// Leg
    /// </summary>
    public List<Sprite> m_LegImageList;
}
