/*
 * A sort button that alternates between a normal and an inverse sort method on each press and
 * applies it to whichever inventory group is currently open. The sorting itself is done by the
 * inventory UI.
 */
using UnityEngine;
using TMPro;


public class SortUI : MonoBehaviour
{
    public InventoryMainUI          m_InventoryUI;
    public ESortMethod              m_SortMethod;
    public ESortMethod              m_SortMethod_Normal;
    public ESortMethod              m_SortMethod_Inverse;
    bool                            isPressed = false;
    private void Start()
    {
        // Saves the method set in the inspector as the normal order, since m_SortMethod is
        // overwritten on every press.
        m_SortMethod_Normal = m_SortMethod;
    }

    /// <summary>
    /// The first press uses the normal order, the second the inverse, and so on. A group not listed
    /// below is not sorted, though the toggle still flips.
    /// </summary>
    public void OnPressSort()
    {
        if (!isPressed)
        {
            isPressed = true;
            m_SortMethod = m_SortMethod_Normal;
        }
        else
        {
            isPressed = false;
            m_SortMethod = m_SortMethod_Inverse;
        }
        
        if (m_InventoryUI.m_CurrentInventoryGroupIndex == EInventoryIndex.Head)
        {
            SortHead();
        }
        else if (m_InventoryUI.m_CurrentInventoryGroupIndex == EInventoryIndex.Core)
        {
            SortCore();
        }
        else if (m_InventoryUI.m_CurrentInventoryGroupIndex == EInventoryIndex.Arm)
        {
            SortArm();
        }
        else if (m_InventoryUI.m_CurrentInventoryGroupIndex == EInventoryIndex.Leg)
        {
            SortLeg();
        }
        else if (m_InventoryUI.m_CurrentInventoryGroupIndex == EInventoryIndex.Weapon)
        {
            SortWeapon();
        }
        else if (m_InventoryUI.m_CurrentInventoryGroupIndex == EInventoryIndex.Chip)
        {
            SortChip();
        }
    }

    public void SortHead()
    {
        m_InventoryUI.SortHeadPart(m_SortMethod);
    }
    public void SortCore()
    {
        m_InventoryUI.SortCorePart(m_SortMethod);
    }
    public void SortArm()
    {
        m_InventoryUI.SortArmPart(m_SortMethod);
    }
    public void SortLeg()
    {
        m_InventoryUI.SortLegPart(m_SortMethod);
    }
    public void SortWeapon()
    {
        m_InventoryUI.SortWeaponPart(m_SortMethod);
    }
    public void SortChip()
    {
        m_InventoryUI.SortChipPart(m_SortMethod);
    }
}
