/*
 * Keeps a serializable snapshot of the player's game state and moves it between the saved-game
 * object held by CSaveLoad and the live state in CPlayerData and InventoryBase. On load,
 * PropagateLoadData first mirrors the saved values into this object's fields. It then pushes those
 * saved values into CPlayerData, the inventory and coin/gem events. SaveGameData runs the other
 * way: it refreshes the fields from the live state and then calls CSaveLoad.Save. Both directions
 * write the fields only through SetLoadData, which never lets a null reference overwrite a stored
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CGameData
{
    /// <summary>
    /// Only the first CGameData constructed is stored in the static instance. Later constructions
    /// still run Awake, but instance keeps pointing at the first object.
    /// </summary>
    public CGameData()
    {
        if (instance == null)
        {
            instance = this;
        }
        Awake();
    }
    /// <summary>
    /// This is an ordinary private method, not a Unity message, because CGameData derives from no
    /// Unity type. It runs only because the constructor calls it. The environment variable it sets
    /// belongs to the whole process and stays set after this object is gone.
    /// </summary>
    private void Awake()
    {
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }
    /// <summary>
    /// Must run only after CSaveLoad.m_SavedGame has been loaded, since every step dereferences it.
    /// It makes two passes over the same saved object. The first pass copies the saved values into
    /// this instance's fields through SetLoadData. The second pass assigns the saved values
    /// straight into CPlayerData without reading those fields, so a null saved reference is skipped
    /// in the fields but still reaches CPlayerData, except for Chip2 and Chip3.
    /// </summary>
    public void PropagateLoadData()
    {
        // Value-type fields (ints, bools, floats, doubles) are always overwritten here, even with
        // 0 or false, because SetLoadData's null check never fails for them.
        SetLoadData(ref m_Machine1, CSaveLoad.m_SavedGame.m_Machine1);
        SetLoadData(ref m_Machine2, CSaveLoad.m_SavedGame.m_Machine2);
        SetLoadData(ref m_Machine3, CSaveLoad.m_SavedGame.m_Machine3);
        SetLoadData(ref m_CurrentSelectedMachineIndex, CSaveLoad.m_SavedGame.m_CurrentSelectedMachineIndex);
        SetLoadData(ref m_TournamentRewardClaimed, CSaveLoad.m_SavedGame.m_TournamentRewardClaimed);

        SetLoadData(ref m_InventoryPartDataList, CSaveLoad.m_SavedGame.m_InventoryPartDataList);
        SetLoadData(ref m_PlayerName, CSaveLoad.m_SavedGame.m_PlayerName);
        SetLoadData(ref m_RobotName, CSaveLoad.m_SavedGame.m_RobotName);
        SetLoadData(ref m_Chip, CSaveLoad.m_SavedGame.m_Chip);
        SetLoadData(ref m_Chip2, CSaveLoad.m_SavedGame.m_Chip2);
        SetLoadData(ref m_Chip3, CSaveLoad.m_SavedGame.m_Chip3);
        SetLoadData(ref m_Core, CSaveLoad.m_SavedGame.m_Core);
        SetLoadData(ref m_Head, CSaveLoad.m_SavedGame.m_Head);
        SetLoadData(ref m_Arm, CSaveLoad.m_SavedGame.m_Arm);
        SetLoadData(ref m_Leg, CSaveLoad.m_SavedGame.m_Leg);
        SetLoadData(ref m_LWeapon, CSaveLoad.m_SavedGame.m_LWeapon);
        SetLoadData(ref m_RWeapon, CSaveLoad.m_SavedGame.m_RWeapon);
        SetLoadData(ref m_LShoulderWeapon, CSaveLoad.m_SavedGame.m_LShoulderWeapon);
        SetLoadData(ref m_RShoulderWeapon, CSaveLoad.m_SavedGame.m_RShoulderWeapon);
        SetLoadData(ref m_QuickFightWinAmount, CSaveLoad.m_SavedGame.m_QuickFightWinAmount);
        SetLoadData(ref m_CurrentScreenIndex, CSaveLoad.m_SavedGame.m_CurrentScreenIndex);
        SetLoadData(ref m_TournamentWinAmount, CSaveLoad.m_SavedGame.m_TournamentWinAmount);
        SetLoadData(ref m_TagTeamWinAmount, CSaveLoad.m_SavedGame.m_TagTeamWinAmount);
        SetLoadData(ref m_TagTeamData, CSaveLoad.m_SavedGame.m_TagTeamData);
        SetLoadData(ref m_ChampionshipPlayerData, CSaveLoad.m_SavedGame.m_ChampionshipPlayerData);
        SetLoadData(ref m_ChampionshipPlayersListLocalCache, CSaveLoad.m_SavedGame.m_ChampionshipPlayersListLocalCache);
        SetLoadData(ref m_ChampPlayfabDataListCache, CSaveLoad.m_SavedGame.m_ChampPlayfabDataListCache);
        SetLoadData(ref m_TagTeamName, CSaveLoad.m_SavedGame.m_TagTeamName);
        SetLoadData(ref m_PlayerRank, CSaveLoad.m_SavedGame.m_PlayerRank);
        SetLoadData(ref m_ReincarnationCount, CSaveLoad.m_SavedGame.m_ReincarnationCount);
        SetLoadData(ref m_WinStreak, CSaveLoad.m_SavedGame.m_WinStreak);
        SetLoadData(ref m_AtkPower, CSaveLoad.m_SavedGame.m_AtkPower);
        SetLoadData(ref m_Level, CSaveLoad.m_SavedGame.m_Level);
        SetLoadData(ref m_ExpAmount, CSaveLoad.m_SavedGame.m_ExpAmount);
        SetLoadData(ref m_OldExpAmount, CSaveLoad.m_SavedGame.m_OldExpAmount);

        SetLoadData(ref m_TutorialIndex, CSaveLoad.m_SavedGame.m_TutorialIndex);
        SetLoadData(ref m_HasFinishedTutorial, CSaveLoad.m_SavedGame.m_HasFinishedTutorial);
        SetLoadData(ref m_HasFusedPart, CSaveLoad.m_SavedGame.m_HasFusedPart);
        SetLoadData(ref m_MusicVolumeDecrease, CSaveLoad.m_SavedGame.m_MusicVolumeDecrease);
        SetLoadData(ref m_SoundVolumeDecrease, CSaveLoad.m_SavedGame.m_SoundVolumeDecrease);

        SetLoadData(ref m_IsCursorOff, CSaveLoad.m_SavedGame.m_IsCursorOff);

        SetLoadData(ref m_SelectedLightIndex, CSaveLoad.m_SavedGame.m_SelectedLightIndex);

        SetLoadData(ref m_CrateTimePassed, CSaveLoad.m_SavedGame.m_CrateTimePassed);
        SetLoadData(ref m_TagTeamTimePassed, CSaveLoad.m_SavedGame.m_TagTeamTimePassed);
        SetLoadData(ref m_ChampionshipTimePassed, CSaveLoad.m_SavedGame.m_ChampionshipTimePassed);
        SetLoadData(ref m_FreeCrateTimePassed, CSaveLoad.m_SavedGame.m_FreeCrateTimePassed);

        SetLoadData(ref m_EnableInventoryAutoSort, CSaveLoad.m_SavedGame.m_EnableInventoryAutoSort);

        SetLoadData(ref m_HasActivatedCrateTimer, CSaveLoad.m_SavedGame.m_HasActivatedCrateTimer);
        SetLoadData(ref m_ActivatedCrateIndex, CSaveLoad.m_SavedGame.m_ActivatedCrateIndex);

        SetLoadData(ref m_CrateWatchAdAmount, CSaveLoad.m_SavedGame.m_CrateWatchAdAmount);
        SetLoadData(ref m_CrateIndexList, CSaveLoad.m_SavedGame.m_CrateIndexList);

        SetLoadData(ref m_JoinedTeamIdList, CSaveLoad.m_SavedGame.m_JoinedTeamIdList);
        SetLoadData(ref m_TagGroupID, CSaveLoad.m_SavedGame.m_TagGroupID);

        // From here on, the saved values are assigned directly without a null check. These
        // assignments, not the fields filled above, decide what CPlayerData holds after loading.
        CPlayerData.m_Machine1 = CSaveLoad.m_SavedGame.m_Machine1;
        CPlayerData.m_Machine2 = CSaveLoad.m_SavedGame.m_Machine2;
        CPlayerData.m_Machine3 = CSaveLoad.m_SavedGame.m_Machine3;
        CPlayerData.m_CurrentSelectedMachineIndex = CSaveLoad.m_SavedGame.m_CurrentSelectedMachineIndex;
        CPlayerData.TournamentRewardClaimed = CSaveLoad.m_SavedGame.m_TournamentRewardClaimed;

        CPlayerData.PlayerName = CSaveLoad.m_SavedGame.m_PlayerName;
        CPlayerData.RobotName = CSaveLoad.m_SavedGame.m_RobotName;
        CPlayerData.Chip = CSaveLoad.m_SavedGame.m_Chip;

        // A null second chip slot is replaced with a new BasePartDataStruct, and that default is
        // written back into the saved-game object itself. As a result CPlayerData.Chip2 is
        // non-null right after loading. The first Chip slot gets no such default.
        if (CSaveLoad.m_SavedGame.m_Chip2 == null)
        { CSaveLoad.m_SavedGame.m_Chip2 = new BasePartDataStruct(); }
        CPlayerData.Chip2 = CSaveLoad.m_SavedGame.m_Chip2;

        // Same defaulting as above, for the third chip slot.
        if (CSaveLoad.m_SavedGame.m_Chip3 == null)
        { CSaveLoad.m_SavedGame.m_Chip3 = new BasePartDataStruct(); }
        CPlayerData.Chip3 = CSaveLoad.m_SavedGame.m_Chip3;

        CPlayerData.Core = CSaveLoad.m_SavedGame.m_Core;
        CPlayerData.Head = CSaveLoad.m_SavedGame.m_Head;
        CPlayerData.Arm = CSaveLoad.m_SavedGame.m_Arm;
        CPlayerData.Leg = CSaveLoad.m_SavedGame.m_Leg;
        CPlayerData.LWeapon = CSaveLoad.m_SavedGame.m_LWeapon;
        CPlayerData.RWeapon = CSaveLoad.m_SavedGame.m_RWeapon;
        CPlayerData.LShoulderWeapon = CSaveLoad.m_SavedGame.m_LShoulderWeapon;
        CPlayerData.RShoulderWeapon = CSaveLoad.m_SavedGame.m_RShoulderWeapon;

        // The inventory list is handed to InventoryBase.LoadPartData rather than assigned, so
        // InventoryBase decides how it is applied. SaveGameData later reads it back from
        // InventoryBase.m_InventoryPartDataList.
        InventoryBase.LoadPartData(CSaveLoad.m_SavedGame.m_InventoryPartDataList);

        CPlayerData.SetQuickFightWinAmount(CSaveLoad.m_SavedGame.m_QuickFightWinAmount);
        CPlayerData.CurrentScreenIndex = CSaveLoad.m_SavedGame.m_CurrentScreenIndex;
        CPlayerData.TournamentWinAmount = CSaveLoad.m_SavedGame.m_TournamentWinAmount;
        CPlayerData.TagTeamWinAmount = CSaveLoad.m_SavedGame.m_TagTeamWinAmount;
        CPlayerData.m_TagTeamData = CSaveLoad.m_SavedGame.m_TagTeamData;
        CPlayerData.m_ChampionshipPlayerData = CSaveLoad.m_SavedGame.m_ChampionshipPlayerData;
        CPlayerData.m_ChampionshipPlayersListLocalCache = CSaveLoad.m_SavedGame.m_ChampionshipPlayersListLocalCache;
        CPlayerData.m_ChampPlayfabDataListCache = CSaveLoad.m_SavedGame.m_ChampPlayfabDataListCache;
        CPlayerData.TagTeamName = CSaveLoad.m_SavedGame.m_TagTeamName;
        CPlayerData.PlayerRank = CSaveLoad.m_SavedGame.m_PlayerRank;
        CPlayerData.ReincarnationCount = CSaveLoad.m_SavedGame.m_ReincarnationCount;
        CPlayerData.WinStreak = CSaveLoad.m_SavedGame.m_WinStreak;
        // HP, Energy and EnergyMax reach CPlayerData here, although the first pass above does not
        // copy them into this object's fields.
        CPlayerData.HP = CSaveLoad.m_SavedGame.m_HP;
        CPlayerData.AtkPower = CSaveLoad.m_SavedGame.m_AtkPower;
        CPlayerData.Energy = CSaveLoad.m_SavedGame.m_Energy;
        CPlayerData.EnergyMax = CSaveLoad.m_SavedGame.m_EnergyMax;
        CPlayerData.Level = CSaveLoad.m_SavedGame.m_Level;

        // Coin and gem are not assigned to CPlayerData directly. They are queued as
        // CEventPlayer_SetCoin and CEventPlayer_SetGem events, so whatever handles those events
        // applies the balances.
        CEventManager.QueueEvent(new CEventPlayer_SetCoin(CSaveLoad.m_SavedGame.m_Coin));
        CEventManager.QueueEvent(new CEventPlayer_SetGem(CSaveLoad.m_SavedGame.m_Gem));

        CPlayerData.ExpAmount = CSaveLoad.m_SavedGame.m_ExpAmount;
        CPlayerData.m_OldExpAmount = CSaveLoad.m_SavedGame.m_OldExpAmount;

        CPlayerData.m_TutorialIndex = CSaveLoad.m_SavedGame.m_TutorialIndex;
        CPlayerData.m_HasFinishedTutorial = CSaveLoad.m_SavedGame.m_HasFinishedTutorial;
        CPlayerData.m_HasFusedPart = CSaveLoad.m_SavedGame.m_HasFusedPart;

        CPlayerData.m_MusicVolumeDecrease = CSaveLoad.m_SavedGame.m_MusicVolumeDecrease;
        CPlayerData.m_SoundVolumeDecrease = CSaveLoad.m_SavedGame.m_SoundVolumeDecrease;

        CPlayerData.m_IsCursorOff = CSaveLoad.m_SavedGame.m_IsCursorOff;

        CPlayerData.m_SelectedLightIndex = CSaveLoad.m_SavedGame.m_SelectedLightIndex;

        CPlayerData.CrateTimePassed = CSaveLoad.m_SavedGame.m_CrateTimePassed;
        CPlayerData.TagTeamTimePassed = CSaveLoad.m_SavedGame.m_TagTeamTimePassed;
        CPlayerData.ChampionshipTimePassed = CSaveLoad.m_SavedGame.m_ChampionshipTimePassed;
        CPlayerData.FreeCrateTimePassed = CSaveLoad.m_SavedGame.m_FreeCrateTimePassed;

        CPlayerData.m_EnableInventoryAutoSort = CSaveLoad.m_SavedGame.m_EnableInventoryAutoSort;

        CPlayerData.m_HasActivatedCrateTimer = CSaveLoad.m_SavedGame.m_HasActivatedCrateTimer;
        CPlayerData.m_ActivatedCrateIndex = CSaveLoad.m_SavedGame.m_ActivatedCrateIndex;

        CPlayerData.m_CrateWatchAdAmount = CSaveLoad.m_SavedGame.m_CrateWatchAdAmount;
        CPlayerData.m_CrateIndexList = CSaveLoad.m_SavedGame.m_CrateIndexList;

        CPlayerData.m_JoinedTeamIdList = CSaveLoad.m_SavedGame.m_JoinedTeamIdList;
        CPlayerData.m_TagGroupID = CSaveLoad.m_SavedGame.m_TagGroupID;
    }
    /// <summary>
    /// Assigns loadData to the referenced variable unless it is null, so a null reference never
    /// replaces an existing value. For a value type T the check always passes. For example, an int
    /// 0 sets data to 0, while a null string leaves a stored name unchanged. Both PropagateLoadData
    /// and SaveGameData rely on this rule for every field they write.
    /// </summary>
    public void SetLoadData<T>(ref T data, T loadData)
    {
        // The comparison of a generic T against null compiles for both value and reference types.
        if (loadData != null)
        { data = loadData; }
    }

    /// <summary>
    /// Works in the reverse direction from PropagateLoadData. It refreshes each field from the live
    /// CPlayerData and InventoryBase state, then requests the save with CSaveLoad.Save as the final
    /// step. Because SetLoadData skips nulls, a reference that has become null in CPlayerData keeps
    /// its previously stored value here instead of being cleared.
    /// </summary>
    public void SaveGameData()
    {
        // The message is logged before any copying or the CSaveLoad.Save call, so it appears even
        // if a later step throws.
        Debug.Log("Saved");
        SetLoadData(ref m_Machine1, CPlayerData.m_Machine1);
        SetLoadData(ref m_Machine2, CPlayerData.m_Machine2);
        SetLoadData(ref m_Machine3, CPlayerData.m_Machine3);
        SetLoadData(ref m_CurrentSelectedMachineIndex, CPlayerData.m_CurrentSelectedMachineIndex);
        SetLoadData(ref m_TournamentRewardClaimed, CPlayerData.TournamentRewardClaimed);

        // The inventory is read from InventoryBase's list, not from CPlayerData, matching how
        // PropagateLoadData hands the list to InventoryBase.
        SetLoadData(ref m_InventoryPartDataList, InventoryBase.m_InventoryPartDataList);

        SetLoadData(ref m_PlayerName, CPlayerData.PlayerName);
        SetLoadData(ref m_RobotName, CPlayerData.RobotName);
        SetLoadData(ref m_Chip, CPlayerData.Chip);
        SetLoadData(ref m_Chip2, CPlayerData.Chip2);
        SetLoadData(ref m_Chip3, CPlayerData.Chip3);
        SetLoadData(ref m_Core, CPlayerData.Core);
        SetLoadData(ref m_Head, CPlayerData.Head);
        SetLoadData(ref m_Arm, CPlayerData.Arm);
        SetLoadData(ref m_Leg, CPlayerData.Leg);
        SetLoadData(ref m_LWeapon, CPlayerData.LWeapon);
        SetLoadData(ref m_RWeapon, CPlayerData.RWeapon);
        SetLoadData(ref m_LShoulderWeapon, CPlayerData.LShoulderWeapon);
        SetLoadData(ref m_RShoulderWeapon, CPlayerData.RShoulderWeapon);

        SetLoadData(ref m_QuickFightWinAmount, CPlayerData.QuickFightWinAmount);
        SetLoadData(ref m_CurrentScreenIndex, CPlayerData.CurrentScreenIndex);

        SetLoadData(ref m_TournamentWinAmount, CPlayerData.TournamentWinAmount);
        SetLoadData(ref m_TagTeamWinAmount, CPlayerData.TagTeamWinAmount);
        SetLoadData(ref m_TagTeamData, CPlayerData.m_TagTeamData);
        SetLoadData(ref m_ChampionshipPlayerData, CPlayerData.m_ChampionshipPlayerData);
        SetLoadData(ref m_ChampionshipPlayersListLocalCache, CPlayerData.m_ChampionshipPlayersListLocalCache);
        SetLoadData(ref m_ChampPlayfabDataListCache, CPlayerData.m_ChampPlayfabDataListCache);
        SetLoadData(ref m_TagTeamName, CPlayerData.TagTeamName);
        SetLoadData(ref m_PlayerRank, CPlayerData.PlayerRank);
        SetLoadData(ref m_ReincarnationCount, CPlayerData.ReincarnationCount);
        SetLoadData(ref m_WinStreak, CPlayerData.WinStreak);
        SetLoadData(ref m_HP, CPlayerData.HP);
        SetLoadData(ref m_AtkPower, CPlayerData.AtkPower);
        SetLoadData(ref m_Energy, CPlayerData.Energy);
        SetLoadData(ref m_EnergyMax, CPlayerData.EnergyMax);
        SetLoadData(ref m_Level, CPlayerData.Level);
        SetLoadData(ref m_ExpAmount, CPlayerData.ExpAmount);
        SetLoadData(ref m_OldExpAmount, CPlayerData.m_OldExpAmount);
        // Coin and gem are read from CoinAmount and GemAmount here, while loading restores them
        // through queued events instead of assignment.
        SetLoadData(ref m_Coin, CPlayerData.CoinAmount);
        SetLoadData(ref m_Gem, CPlayerData.GemAmount);

        SetLoadData(ref m_MusicVolumeDecrease, CPlayerData.m_MusicVolumeDecrease);
        SetLoadData(ref m_SoundVolumeDecrease, CPlayerData.m_SoundVolumeDecrease);

        SetLoadData(ref m_IsCursorOff, CPlayerData.m_IsCursorOff);

        SetLoadData(ref m_SelectedLightIndex, CPlayerData.m_SelectedLightIndex);

        SetLoadData(ref m_TutorialIndex, CPlayerData.m_TutorialIndex);
        SetLoadData(ref m_HasFinishedTutorial, CPlayerData.m_HasFinishedTutorial);
        SetLoadData(ref m_HasFusedPart, CPlayerData.m_HasFusedPart);
        SetLoadData(ref m_CrateTimePassed, CPlayerData.CrateTimePassed);
        SetLoadData(ref m_TagTeamTimePassed, CPlayerData.TagTeamTimePassed);
        SetLoadData(ref m_ChampionshipTimePassed, CPlayerData.ChampionshipTimePassed);
        SetLoadData(ref m_FreeCrateTimePassed, CPlayerData.FreeCrateTimePassed);

        SetLoadData(ref m_EnableInventoryAutoSort, CPlayerData.m_EnableInventoryAutoSort);

        SetLoadData(ref m_HasActivatedCrateTimer, CPlayerData.m_HasActivatedCrateTimer);
        SetLoadData(ref m_ActivatedCrateIndex, CPlayerData.m_ActivatedCrateIndex);

        SetLoadData(ref m_CrateWatchAdAmount, CPlayerData.m_CrateWatchAdAmount);
        SetLoadData(ref m_CrateIndexList, CPlayerData.m_CrateIndexList);

        SetLoadData(ref m_JoinedTeamIdList, CPlayerData.m_JoinedTeamIdList);
        SetLoadData(ref m_TagGroupID, CPlayerData.m_TagGroupID);

        // Runs after every field above has been refreshed, so nothing in this method changes the
        // fields once the save is requested.
        CSaveLoad.Save();
    }

    /// <summary>
    /// Set by the constructor to the first CGameData created and shared across the process. Being
    /// static, it is not part of any instance's field data.
    /// </summary>
    public static CGameData instance;
    /// <summary>
    /// Like every reference field below without an initializer, this starts null. Once it is set to
    /// a non-null value it can never become null again, because both PropagateLoadData and
    /// SaveGameData write it only through SetLoadData.
    /// </summary>
    List<bool> m_TournamentRewardClaimed;
    InventoryPartData m_InventoryPartDataList;
    MachineStruct m_Machine1;
    MachineStruct m_Machine2;
    MachineStruct m_Machine3;
    /// <summary>
    /// Copied unconditionally in both directions. No range check against the three machine fields
    /// happens in this class.
    /// </summary>
    int m_CurrentSelectedMachineIndex;

    string m_PlayerName;
    string m_RobotName;
    BasePartDataStruct m_Core;
    BasePartDataStruct m_Head;
    BasePartDataStruct m_Arm;
    BasePartDataStruct m_Leg;
    BasePartDataStruct m_LWeapon;
    BasePartDataStruct m_RWeapon;
    BasePartDataStruct m_LShoulderWeapon;
    BasePartDataStruct m_RShoulderWeapon;
    BasePartDataStruct m_Chip;
    BasePartDataStruct m_Chip2;
    BasePartDataStruct m_Chip3;
    int m_QuickFightWinAmount;
    int m_CurrentScreenIndex;
    int m_TournamentWinAmount;
    int m_TagTeamWinAmount;
    TagTeamData m_TagTeamData;
    ChampionshipPlayerData m_ChampionshipPlayerData;
    /// <summary>
    /// These two caches start as empty lists rather than null, so they remain non-null even if
    /// neither loading nor saving supplies a value.
    /// </summary>
    List<ChampionshipPlayerData> m_ChampionshipPlayersListLocalCache = new List<ChampionshipPlayerData>();
    List<PlayerCustomPlayfabData> m_ChampPlayfabDataListCache = new List<PlayerCustomPlayfabData>();
    string m_TagTeamName;
    int m_PlayerRank;
    int m_ReincarnationCount;
    int m_WinStreak;
    /// <summary>
    /// m_HP, m_Energy, m_EnergyMax, m_Coin and m_Gem are set only in SaveGameData.
    /// PropagateLoadData takes those values straight from the saved-game object instead.
    /// </summary>
    int m_HP;
    int m_AtkPower;
    int m_Energy;
    int m_EnergyMax;
    int m_Level;
    int m_ExpAmount;
    int m_OldExpAmount;
    int m_Coin;
    int m_Gem;

    int m_TutorialIndex;
    bool m_HasFinishedTutorial;
    bool m_HasFusedPart;
    /// <summary>
    /// Both volume values are passed through unchanged in both directions. No clamping or range
    /// check is applied here.
    /// </summary>
    float m_MusicVolumeDecrease;
    float m_SoundVolumeDecrease;

    bool m_IsCursorOff;

    int m_SelectedLightIndex;

    /// <summary>
    /// The four timer values are stored as doubles and copied as they are, with no unit conversion
    /// in this class. Because they are value types, a saved 0 always overwrites the field on load.
    /// </summary>
    double m_CrateTimePassed;
    double m_TagTeamTimePassed;
    double m_ChampionshipTimePassed;
    double m_FreeCrateTimePassed;

    bool m_EnableInventoryAutoSort;

    /// <summary>
    /// The crate-timer flag and the activated crate index are value types, so both are copied every
    /// time, including false and 0.
    /// </summary>
    bool m_HasActivatedCrateTimer;
    int m_ActivatedCrateIndex;

    int m_CrateWatchAdAmount;
    /// <summary>
    /// Null until a load or save supplies a list. After that, only another non-null list can
    /// replace it.
    /// </summary>
    List<int> m_CrateIndexList;


    /// <summary>
    /// Follows the same rule as the other reference fields: a null from either source leaves the
    /// last stored list and group ID in place.
    /// </summary>
    List<string> m_JoinedTeamIdList;
    string m_TagGroupID;
}
