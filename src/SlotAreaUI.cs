/*
 * Turns press, drag and release on an equipment slot button into calls on the inventory UI,
 * passing along the slot this button stands for. A press records the pointer position. Once the
 * pointer moves past 100 pixels, scaled by screen width over 1920, Update reports a drag from this
 * slot. On release it reports either the end of that drag or a plain tap on the slot.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;


// Class For Each Slot Button In Weapon UI
public class SlotAreaUI : MonoBehaviour
{
    private bool                            m_IsPressed;
    private bool                            m_IsDragging;
    private float                           m_PressTimer;
    private Vector3                         m_PressStartPos;

    public InventoryMainUI                  m_InventoryMainUI;
    public EPartSlot                        m_PartSlot;


    public void Update()
    {
        if (m_IsPressed && !m_IsDragging)
        {
            Vector3 RayToMouse = m_PressStartPos - Input.mousePosition;

            float distance = RayToMouse.magnitude;
            float scaleFactor = (float)Screen.width / 1920.0f;

            if (distance < 100 * scaleFactor)
                return;

            m_IsDragging = true;

            m_InventoryMainUI.OnDragSlotArea(m_PartSlot);
        }
    }
    public void HoverToEquipSlotArea()
    {
        m_InventoryMainUI.HoverToEquipSlotArea(m_PartSlot);
    }
    public void ExitEquipSlotArea()
    {
        m_InventoryMainUI.ExitEquipSlotArea();
    }

    public void OnPressSlotArea()
    {
        m_IsPressed = true;
        m_PressStartPos = Input.mousePosition;
    }
    /// <summary>
    /// A drag ends through the shared part-release handler, and a tap goes to the slot-specific
    /// handler.
    /// </summary>
    public void OnReleaseSlotArea()
    {
        if (m_IsDragging)
            m_InventoryMainUI.OnReleasePartUI();
        else
            m_InventoryMainUI.OnReleaseSlotArea(m_PartSlot);

        m_IsPressed = false;
        m_IsDragging = false;
    }
}
