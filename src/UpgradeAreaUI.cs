/*
 * Forwards hover enter and exit calls for this area to the inventory UI's part-side handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeAreaUI : MonoBehaviour
{
    public InventoryMainUI m_InventoryMainUI;


    public void HoverToEquipSlotArea()
    {
        m_InventoryMainUI.OnHoverOverPartSideUI();
    }

    public void ExitEquipSlotArea()
    {
        m_InventoryMainUI.OnExitPartSideUI();
    }
    
}
