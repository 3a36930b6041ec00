using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inventory screen: a page per part group, one card per owned part of the open group, the
/// selected part's side card, and the robot's slots. A card dragged onto a slot equips it, a part
/// dragged out of its slot is unequipped, and a card dropped on the side card is fused into the
/// selected part.
/// </summary>
public class InventoryMainUI : MonoBehaviour
{
    [SerializeField] public GameObject m_ScreenGroup;

    /// <summary>
    /// One page per EInventoryIndex; Main is the robot with its slots.
    /// </summary>
    [SerializeField] public List<GameObject> m_GroupList;

    /// <summary>
    /// Holds the cards of the open part group; hidden on the Main page.
    /// </summary>
    [SerializeField] public Transform m_PartUIGroup;
    [SerializeField] public PartUI m_PartUIPrefab;

    /// <summary>
    /// Full stats of the tapped part; a card dropped on it is fused into that part.
    /// </summary>
    [SerializeField] public PartUI m_SidePartUI;

    /// <summary>
    /// The floating copy that follows the pointer while a part is dragged. It stays active so that
    /// it has started before the first drag.
    /// </summary>
    [SerializeField] public PartUI m_DraggedPartUI;

    public EInventoryIndex m_CurrentInventoryGroupIndex;

    /// <summary>
    /// The screen each page reports when it opens, by EInventoryIndex.
    /// </summary>
    private static readonly EScreen[] m_GroupScreens = { EScreen.Inventory, EScreen.InventoryWeapon, EScreen.InventoryCore,
        EScreen.InventoryHead, EScreen.InventoryArm, EScreen.InventoryLeg, EScreen.InventoryChip };

    private List<PartUI> m_PartUIList = new List<PartUI>();
    private BasePartDataStruct m_SelectedPart;
    private BasePartDataStruct m_DraggedPart;
    /// <summary>
    /// The slot the dragged part was taken from; None for a card from the list.
    /// </summary>
    private EPartSlot m_DraggedFromSlot;
    private EPartSlot m_HoveredSlot;
    private bool m_IsHoveringSideUI;

    #region Screen
    /// <summary>
    /// Opens the page of an EInventoryIndex and shows its parts; the side card waits for a tap.
    /// </summary>
    public void GoToInventoryGroup(int index)
    {
        m_CurrentInventoryGroupIndex = (EInventoryIndex)index;
        m_ScreenGroup.SetActive(true);

        for (int i = 0; i < m_GroupList.Count; i++)
        {
            m_GroupList[i].SetActive(i == index);
        }

        m_SelectedPart = null;
        m_SidePartUI.gameObject.SetActive(false);
        EvaluatePartUI();

        CEventManager.QueueEvent(new CEventPlayer_OpenedScreen(m_GroupScreens[index]));
    }

    public void CloseScreen()
    {
        m_ScreenGroup.SetActive(false);
    }

    /// <summary>
    /// Cards are reused in list order; the ones left over are hidden.
    /// </summary>
    private void EvaluatePartUI()
    {
        List<BasePartDataStruct> parts = GetPartList(m_CurrentInventoryGroupIndex);
        int count = parts == null ? 0 : parts.Count;
        m_PartUIGroup.gameObject.SetActive(parts != null);

        for (int i = 0; i < count; i++)
        {
            if (i >= m_PartUIList.Count)
            {
                m_PartUIList.Add(Instantiate(m_PartUIPrefab, m_PartUIGroup));
            }

            // Shown before Init, so that the card's stars are set after they wake.
            m_PartUIList[i].gameObject.SetActive(true);
            m_PartUIList[i].Init(parts[i], this);
        }

        for (int i = count; i < m_PartUIList.Count; i++)
        {
            m_PartUIList[i].gameObject.SetActive(false);
        }
    }

    private static List<BasePartDataStruct> GetPartList(EInventoryIndex index)
    {
        InventoryPartData parts = InventoryBase.m_InventoryPartDataList;

        switch (index)
        {
            case EInventoryIndex.Weapon: return parts.m_WeaponPartList;
            case EInventoryIndex.Core: return parts.m_CorePartList;
            case EInventoryIndex.Head: return parts.m_HeadPartList;
            case EInventoryIndex.Arm: return parts.m_ArmPartList;
            case EInventoryIndex.Leg: return parts.m_LegPartList;
            case EInventoryIndex.Chip: return parts.m_ChipPartList;
        }

        return null;
    }
    #endregion

    #region Sort
    public void SortHeadPart(ESortMethod sortMethod)
    {
        SortPart(EInventoryIndex.Head, sortMethod);
    }
    public void SortCorePart(ESortMethod sortMethod)
    {
        SortPart(EInventoryIndex.Core, sortMethod);
    }
    public void SortArmPart(ESortMethod sortMethod)
    {
        SortPart(EInventoryIndex.Arm, sortMethod);
    }
    public void SortLegPart(ESortMethod sortMethod)
    {
        SortPart(EInventoryIndex.Leg, sortMethod);
    }
    public void SortWeaponPart(ESortMethod sortMethod)
    {
        SortPart(EInventoryIndex.Weapon, sortMethod);
    }
    public void SortChipPart(ESortMethod sortMethod)
    {
        SortPart(EInventoryIndex.Chip, sortMethod);
    }

    /// <summary>
    /// CompareTo reads the method from each part, so every part gets it first. The owned list
    /// itself is sorted, so the order is saved.
    /// </summary>
    private void SortPart(EInventoryIndex index, ESortMethod sortMethod)
    {
        List<BasePartDataStruct> parts = GetPartList(index);

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].m_SortMethod = sortMethod;
        }

        parts.Sort();

        if (index == m_CurrentInventoryGroupIndex)
        {
            EvaluatePartUI();
        }
    }
    #endregion

    #region Card and slot input
    /// <summary>
    /// A tap on a card selects its part for the side card and clears its new-part mark.
    /// </summary>
    public void OnReleaseWeaponUI(BasePartDataStruct partData, PartUI partUI)
    {
        m_SelectedPart = partData;
        partData.m_IsNew = false;
        partUI.Init(partData, this);

        m_SidePartUI.gameObject.SetActive(true);
        m_SidePartUI.Init(partData, this);
    }

    public void OnDragWeaponUI(BasePartDataStruct partData)
    {
        StartDrag(partData, EPartSlot.None);
    }

    /// <summary>
    /// An empty slot has nothing to drag.
    /// </summary>
    public void OnDragSlotArea(EPartSlot partSlot)
    {
        BasePartDataStruct part = GetEquippedPart(partSlot);

        if (part != null && !part.IsEmptyPart())
        {
            StartDrag(part, partSlot);
        }
    }

    /// <summary>
    /// A tap on a slot opens the page of the parts it takes.
    /// </summary>
    public void OnReleaseSlotArea(EPartSlot partSlot)
    {
        // The four weapon slots open the weapon page.
        EInventoryIndex index = EInventoryIndex.Weapon;

        switch (partSlot)
        {
            case EPartSlot.Core: index = EInventoryIndex.Core; break;
            case EPartSlot.Head: index = EInventoryIndex.Head; break;
            case EPartSlot.Arm: index = EInventoryIndex.Arm; break;
            case EPartSlot.Leg: index = EInventoryIndex.Leg; break;
            case EPartSlot.Chip:
            case EPartSlot.Chip2:
            case EPartSlot.Chip3: index = EInventoryIndex.Chip; break;
        }

        GoToInventoryGroup((int)index);
    }

    public void HoverToEquipSlotArea(EPartSlot partSlot)
    {
        m_HoveredSlot = partSlot;
    }

    public void ExitEquipSlotArea()
    {
        m_HoveredSlot = EPartSlot.None;
    }

    /// <summary>
    /// While a fusable part is dragged, the side card previews the fuse.
    /// </summary>
    public void OnHoverOverPartSideUI()
    {
        m_IsHoveringSideUI = true;

        if (CanFuseDraggedPart())
        {
            m_SidePartUI.VisualizeUpgradePart(m_SelectedPart, m_DraggedPart);
        }
    }

    public void OnExitPartSideUI()
    {
        m_IsHoveringSideUI = false;

        if (m_SelectedPart != null)
        {
            m_SidePartUI.HideVisualizeUpgradePart();
        }
    }

    /// <summary>
    /// The end of a drag. On the side card the part is fused; on a slot that takes it, it is
    /// equipped there; a part from a slot dropped anywhere else is unequipped. A card dropped
    /// anywhere else changes nothing.
    /// </summary>
    public void OnReleasePartUI()
    {
        if (m_DraggedPart == null)
        {
            return;
        }

        BasePartDataStruct part = m_DraggedPart;
        EPartSlot fromSlot = m_DraggedFromSlot;
        bool isFusing = m_IsHoveringSideUI && CanFuseDraggedPart();

        m_DraggedPart = null;
        m_DraggedFromSlot = EPartSlot.None;
        m_DraggedPartUI.SetActivateDraggedUI(false);

        if (m_SelectedPart != null)
        {
            m_SidePartUI.IsDraggingReleasePartUI();
            m_SidePartUI.HideVisualizeUpgradePart();
        }

        if (isFusing)
        {
            FusePart(m_SelectedPart, part);
        }
        else if (CanEquip(m_HoveredSlot, part))
        {
            EquipToSlot(m_HoveredSlot, part);
        }
        else if (fromSlot != EPartSlot.None)
        {
            EquipPart(fromSlot, null);
        }
    }

    private void StartDrag(BasePartDataStruct part, EPartSlot fromSlot)
    {
        m_DraggedPart = part;
        m_DraggedFromSlot = fromSlot;

        m_DraggedPartUI.Init(part, this);
        m_DraggedPartUI.SetActivateDraggedUI(true);

        if (CanFuseDraggedPart())
        {
            m_SidePartUI.IsDraggingPartUI();
        }
    }
    #endregion

    #region Fuse
    /// <summary>
    /// A card from the list other than the selected part can be fed to it, unless the robot wears
    /// it or another stored machine holds it.
    /// </summary>
    private bool CanFuseDraggedPart()
    {
        return m_DraggedPart != null && m_DraggedFromSlot == EPartSlot.None && m_SelectedPart != null
            && m_SelectedPart != m_DraggedPart && FindEquippedSlot(m_DraggedPart) == EPartSlot.None
            && !IsHeldByAnotherMachine(m_DraggedPart);
    }

    /// <summary>
    /// The selected machine's record is left out: what it holds is what the robot wears now.
    /// </summary>
    private static bool IsHeldByAnotherMachine(BasePartDataStruct part)
    {
        MachineStruct[] machines = { CPlayerData.m_Machine1, CPlayerData.m_Machine2, CPlayerData.m_Machine3 };

        for (int i = 0; i < machines.Length; i++)
        {
            MachineStruct machine = machines[i];
            BasePartDataStruct[] held = { machine.m_Core, machine.m_Head, machine.m_Arm, machine.m_Leg, machine.m_LWeapon,
                machine.m_RWeapon, machine.m_LShoulderWeapon, machine.m_RShoulderWeapon, machine.m_Chip, machine.m_Chip2, machine.m_Chip3 };

            if (i != CPlayerData.m_CurrentSelectedMachineIndex && System.Array.IndexOf(held, part) >= 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Pays the target's fuse price, gives it the fed part's EXP and removes the fed part. A part
    /// at the top level takes no more; without the coins only the warning opens.
    /// </summary>
    private void FusePart(BasePartDataStruct upgradePart, BasePartDataStruct destroyedPart)
    {
        if (upgradePart.IsMaxLevel())
        {
            return;
        }

        int coinRequired = upgradePart.GetCoinAmountRequiredToFuse();

        if (CPlayerData.CoinAmount < coinRequired)
        {
            CEventManager.QueueEvent(new CEventPlayer_NotEnoughCoin());
            return;
        }

        CEventManager.QueueEvent(new CEventPlayer_AddCoin(-coinRequired));
        upgradePart.AddEXP(destroyedPart.m_PartGrade, destroyedPart.m_Level);
        GetPartList(m_CurrentInventoryGroupIndex).Remove(destroyedPart);

        CEventManager.QueueEvent(new CEventPlayer_OnFuseParts(CPlayerData.m_HasFusedPart));
        CPlayerData.m_HasFusedPart = true;

        // The target may be equipped, and its new level changes the robot's totals.
        InventoryBase.UpdatePlayerStats();

        m_SidePartUI.Init(upgradePart, this);
        EvaluatePartUI();
    }
    #endregion

    #region Equip
    /// <summary>
    /// Slots take parts of their own kind: hand slots hand weapons, shoulder slots shoulder
    /// weapons. The second and third chip slots open with a head that has that many chip slots, as
    /// CPartGenerator fills them.
    /// </summary>
    private static bool CanEquip(EPartSlot slot, BasePartDataStruct part)
    {
        switch (slot)
        {
            case EPartSlot.Core:
            case EPartSlot.Head:
            case EPartSlot.Arm:
            case EPartSlot.Leg:
                return part.m_PartType == slot;
            case EPartSlot.LWeapon:
            case EPartSlot.RWeapon:
                return part.m_PartType == EPartSlot.Weapon && part.GetWeaponSlot() == EPartSlot.Weapon;
            case EPartSlot.LShoulderWeapon:
            case EPartSlot.RShoulderWeapon:
                return part.m_PartType == EPartSlot.Weapon && part.GetWeaponSlot() == EPartSlot.ShoulderWeapon;
            case EPartSlot.Chip:
                return part.m_PartType == EPartSlot.Chip;
            case EPartSlot.Chip2:
                return part.m_PartType == EPartSlot.Chip && CPlayerData.Head != null && CPlayerData.Head.GetChipSlotAmount() >= 2;
            case EPartSlot.Chip3:
                return part.m_PartType == EPartSlot.Chip && CPlayerData.Head != null && CPlayerData.Head.GetChipSlotAmount() >= 3;
        }

        return false;
    }

    /// <summary>
    /// A part is worn in one slot at a time, so it leaves its old slot first.
    /// </summary>
    private static void EquipToSlot(EPartSlot slot, BasePartDataStruct part)
    {
        EPartSlot oldSlot = FindEquippedSlot(part);

        if (oldSlot == slot)
        {
            return;
        }

        if (oldSlot != EPartSlot.None)
        {
            EquipPart(oldSlot, null);
        }

        EquipPart(slot, part);
    }

    private static EPartSlot FindEquippedSlot(BasePartDataStruct part)
    {
        foreach (EPartSlot slot in System.Enum.GetValues(typeof(EPartSlot)))
        {
            if (GetEquippedPart(slot) == part)
            {
                return slot;
            }
        }

        return EPartSlot.None;
    }

    private static BasePartDataStruct GetEquippedPart(EPartSlot slot)
    {
        switch (slot)
        {
            case EPartSlot.Core: return CPlayerData.Core;
            case EPartSlot.Head: return CPlayerData.Head;
            case EPartSlot.Arm: return CPlayerData.Arm;
            case EPartSlot.Leg: return CPlayerData.Leg;
            case EPartSlot.LWeapon: return CPlayerData.LWeapon;
            case EPartSlot.RWeapon: return CPlayerData.RWeapon;
            case EPartSlot.LShoulderWeapon: return CPlayerData.LShoulderWeapon;
            case EPartSlot.RShoulderWeapon: return CPlayerData.RShoulderWeapon;
            case EPartSlot.Chip: return CPlayerData.Chip;
            case EPartSlot.Chip2: return CPlayerData.Chip2;
            case EPartSlot.Chip3: return CPlayerData.Chip3;
        }

        return null;
    }

    /// <summary>
    /// A null part unequips the slot.
    /// </summary>
    private static void EquipPart(EPartSlot slot, BasePartDataStruct part)
    {
        switch (slot)
        {
            case EPartSlot.Core: InventoryBase.Equip_Core(part, false); break;
            case EPartSlot.Head: InventoryBase.Equip_Head(part, false); break;
            case EPartSlot.Arm: InventoryBase.Equip_Arm(part, false); break;
            case EPartSlot.Leg: InventoryBase.Equip_Leg(part, false); break;
            case EPartSlot.LWeapon: InventoryBase.Equip_LWeapon(part, false); break;
            case EPartSlot.RWeapon: InventoryBase.Equip_RWeapon(part, false); break;
            case EPartSlot.LShoulderWeapon: InventoryBase.Equip_LShoulderWeapon(part, false); break;
            case EPartSlot.RShoulderWeapon: InventoryBase.Equip_RShoulderWeapon(part, false); break;
            case EPartSlot.Chip: InventoryBase.Equip_Chip(part, false); break;
            case EPartSlot.Chip2: InventoryBase.Equip_Chip2(part, false); break;
            case EPartSlot.Chip3: InventoryBase.Equip_Chip3(part, false); break;
        }
    }
    #endregion
}
