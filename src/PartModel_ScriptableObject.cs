using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared material plus a mesh for each body slot of a part model.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 2)]
public class PartModel_ScriptableObject : ScriptableObject
{
    /// <summary>
    /// Material
    /// </summary>
    public Material Material;

    /// <summary>
    /// Head
    /// </summary>
    public Mesh Head;

    /// <summary>
    /// Chest
    /// </summary>
    public Mesh Chest;

    /// <summary>
    /// Pelvis
    /// </summary>
    public Mesh Pelvis;

    /// <summary>
    /// Clavicle
    /// </summary>
    public Mesh Clavicle;

    /// <summary>
    /// Shoulder
    /// </summary>
    public Mesh Shoulder;

    /// <summary>
    /// Elbow
    /// </summary>
    public Mesh Elbow;

    /// <summary>
    /// Wrist
    /// </summary>
    public Mesh Wrist;

    /// <summary>
    /// Leg
    /// </summary>
    public Mesh Leg;

    /// <summary>
    /// Feet
    /// </summary>
    public Mesh Feet;
}
