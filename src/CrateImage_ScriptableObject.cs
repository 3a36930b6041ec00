/*
 * Editor-created asset holding the two crate sprites, one normal and one super.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 4)]
public class CrateImage_ScriptableObject : ScriptableObject
{
    public Sprite m_NormalCrate;
    public Sprite m_SuperCrate;
}
