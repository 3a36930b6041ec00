using UnityEngine;

/// <summary>
/// The inventory screen (TEMPORARY SKELETON: issue "Inventory" writes it).
/// </summary>
public class InventoryMainUI : MonoBehaviour
{
    public EInventoryIndex m_CurrentInventoryGroupIndex;

    public void GoToInventoryGroup(int index) { }
    public void CloseScreen() { }
    public void SortHeadPart(ESortMethod sortMethod) { }
    public void SortCorePart(ESortMethod sortMethod) { }
    public void SortArmPart(ESortMethod sortMethod) { }
    public void SortLegPart(ESortMethod sortMethod) { }
    public void SortWeaponPart(ESortMethod sortMethod) { }
    public void SortChipPart(ESortMethod sortMethod) { }
    public void OnDragWeaponUI(BasePartDataStruct partData) { }
    public void OnReleaseWeaponUI(BasePartDataStruct partData, PartUI partUI) { }
    public void OnReleasePartUI() { }
    public void OnDragSlotArea(EPartSlot partSlot) { }
    public void HoverToEquipSlotArea(EPartSlot partSlot) { }
    public void ExitEquipSlotArea() { }
    public void OnReleaseSlotArea(EPartSlot partSlot) { }
    public void OnHoverOverPartSideUI() { }
    public void OnExitPartSideUI() { }
}
