/*
 * Switches the player between three stored machine loadouts held in CPlayerData.m_Machine1 to
 * m_Machine3. On a switch, it copies the parts equipped now and the robot name into the slot of
 * the old index and unequips everything. It then equips the parts and name of the new slot and
 * records the new index. Every image is dimmed except the one at the selected index. When the
 * loaded machine has a core, a tag-team creator or joiner also writes the new index to the shared
 * group data. Init runs once game data finishes loading and sets the dim colour and the first
 * highlight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MachineSwitchUI : MonoBehaviour
{
    /// <summary>
    /// Index 0-2
    /// </summary>
    [SerializeField] public List<Image> m_ImageList;

    /// <summary>
    /// Color of image when more translucent
    /// </summary>
    [SerializeField] public Color m_DeselectedColor;

    #region Init
    private void Init()
    {
        // Init color
        m_DeselectedColor = Color.white;
        m_DeselectedColor.a = 0.7f;

        // Update 
        EvaluateImageColor(CPlayerData.m_CurrentSelectedMachineIndex);
    }
    #endregion

    #region Main
    /// <summary>
    /// Updates image to match index
    /// </summary>
    private void EvaluateImageColor(int index)
    {
        // All true
        for (int ii = 0; ii < m_ImageList.Count; ii++)
        {
            // index must be a valid position in m_ImageList, or the List indexer throws
            // ArgumentOutOfRangeException.
            m_ImageList[ii].color = m_DeselectedColor;
        }

        // This one is false
        m_ImageList[index].color = Color.white;
    }

    /// <summary>
    /// Pass machine index to switch equipment with current selected machine
    /// </summary>
    public void OnPressSwitchMachine(int index)
    {
        // Picking the machine already selected returns before any event, colour change or
        // equipment swap.
        if (CPlayerData.m_CurrentSelectedMachineIndex == index)
        {
            return;
        }
        CEventManager.QueueEvent(new CEventUI_SwapMachine());

        // Update image color
        EvaluateImageColor(index);

        // Store current equipment to current selected machine and update CPlayerData.m_Machine<index>

        // Save current selected equipment to current selected machine struct
        MachineStruct currentSelectedMachine = new MachineStruct();
        if (CPlayerData.m_CurrentSelectedMachineIndex == 0)
        {
            currentSelectedMachine = CPlayerData.m_Machine1;
        }
        else if (CPlayerData.m_CurrentSelectedMachineIndex == 1)
        {
            currentSelectedMachine = CPlayerData.m_Machine2;
        }
        else if (CPlayerData.m_CurrentSelectedMachineIndex == 2)
        {
            currentSelectedMachine = CPlayerData.m_Machine3;
        }

        // The snapshot is read before the Equip_ calls with null below, so it records the
        // equipment as it was before the swap.
        currentSelectedMachine.m_Core = CPlayerData.Core;
        currentSelectedMachine.m_Head = CPlayerData.Head;
        currentSelectedMachine.m_Arm = CPlayerData.Arm;
        currentSelectedMachine.m_Leg = CPlayerData.Leg;
        currentSelectedMachine.m_Chip = CPlayerData.Chip;
        currentSelectedMachine.m_Chip2 = CPlayerData.Chip2;
        currentSelectedMachine.m_Chip3 = CPlayerData.Chip3;
        currentSelectedMachine.m_LWeapon = CPlayerData.LWeapon;
        currentSelectedMachine.m_LShoulderWeapon = CPlayerData.LShoulderWeapon;
        currentSelectedMachine.m_RWeapon = CPlayerData.RWeapon;
        currentSelectedMachine.m_RShoulderWeapon = CPlayerData.RShoulderWeapon;
        currentSelectedMachine.m_Name = CPlayerData.RobotName;

        // Unequip all equipment
        InventoryBase.Equip_Chip(null, true);
        InventoryBase.Equip_Chip2(null, true);
        InventoryBase.Equip_Chip3(null, true);
        InventoryBase.Equip_LWeapon(null, true);
        InventoryBase.Equip_LShoulderWeapon(null, true);
        InventoryBase.Equip_RWeapon(null, true);
        InventoryBase.Equip_RShoulderWeapon(null, true);
        InventoryBase.Equip_Head(null, true);
        InventoryBase.Equip_Arm(null, true);
        InventoryBase.Equip_Leg(null, true);
        InventoryBase.Equip_Core(null, true);


        // Store info
        if (CPlayerData.m_CurrentSelectedMachineIndex == 0)
        {
            CPlayerData.m_Machine1 = currentSelectedMachine;
        }
        else if (CPlayerData.m_CurrentSelectedMachineIndex == 1)
        {
            CPlayerData.m_Machine2 = currentSelectedMachine;
        }
        else if (CPlayerData.m_CurrentSelectedMachineIndex == 2)
        {
            CPlayerData.m_Machine3 = currentSelectedMachine;
        }

        // Update current machine index
        CPlayerData.m_CurrentSelectedMachineIndex = index;

        // Load selected machine equipment to current machine
        ref MachineStruct loadingMachine = ref CPlayerData.m_Machine1;
        if (index == 1)
        {
            loadingMachine = ref CPlayerData.m_Machine2;
        }
        else if (index == 2)
        {
            loadingMachine = ref CPlayerData.m_Machine3;
        }

        // Each part is equipped from the loaded slot. A null part is passed as is, which is the
        // same call shape used above to unequip.
        InventoryBase.Equip_Core(loadingMachine.m_Core, true);
        InventoryBase.Equip_Head(loadingMachine.m_Head, true);
        InventoryBase.Equip_Arm(loadingMachine.m_Arm, true);
        InventoryBase.Equip_Leg(loadingMachine.m_Leg, true);
        InventoryBase.Equip_Chip(loadingMachine.m_Chip, true);
        InventoryBase.Equip_Chip2(loadingMachine.m_Chip2, true);
        InventoryBase.Equip_Chip3(loadingMachine.m_Chip3, true);
        InventoryBase.Equip_LWeapon(loadingMachine.m_LWeapon, true);
        InventoryBase.Equip_LShoulderWeapon(loadingMachine.m_LShoulderWeapon, true);
        InventoryBase.Equip_RWeapon(loadingMachine.m_RWeapon, true);
        InventoryBase.Equip_RShoulderWeapon(loadingMachine.m_RShoulderWeapon, true);
        CPlayerData.RobotName = loadingMachine.m_Name;



        // Update tag team select machine index
            if (loadingMachine.m_Core != null && loadingMachine.m_Core.m_CoreIndex != ECore.None)
        {
            // The key written depends on whether the player created or joined the tag team. Any
            // other membership sends nothing.
            if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Creator)
            {
                PlayFabFriendGroup.UpdateSharedGroupData(CPlayerData.m_TagGroupID, "CreatorMachineIndex", CPlayerData.m_CurrentSelectedMachineIndex.ToString());
            }
            else if (PlayFabLogin.m_TagTeamMembership == ETagTeamMembership.Joiner)
            {
                PlayFabFriendGroup.UpdateSharedGroupData(CPlayerData.m_TagGroupID, "JoinerMachineIndex", CPlayerData.m_CurrentSelectedMachineIndex.ToString());
            }
        }
        else
        {
            print("you don have any core bro");
        }


    }
    #endregion
    #region Events
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    private void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        Init();
    }
    #endregion
}
