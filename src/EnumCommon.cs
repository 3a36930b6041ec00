/*
 * Declares the shared enums for crates, stats, grades, player state, notifications and per-part
 * status keys; the EnumCommon component itself is empty.
 */
using UnityEngine;

public class EnumCommon : MonoBehaviour {
}

/// <summary>
/// Explicit values 0 to 2, one per crate kind.
/// </summary>
public enum ECrateSelectType {
    TreasureCore = 0,
    TreasuerWeapon = 1,
    TreasureChip = 2,
}

/// <summary>
/// Eight stat keys, with explicit values 0 to 7.
/// </summary>
public enum EStatusType {
    HP = 0,
    EN = 1,
    Atk = 2,
    Def = 3,
    Speed = 4,
    Regen = 5,
    GuardMax = 6,
    GuardRegen = 7,
}

/// <summary>
/// None is 0, so a default-initialized grade reads as None; the real grades run from A=1 to E=5.
/// </summary>
public enum EGrade {
    None = 0,
    A = 1,
    B = 2,
    C = 3,
    D = 4,
    E = 5,
}

/// <summary>
/// Values are implicit from 0, so Count equals the number of movement states before it, 4.
/// </summary>
public enum EPlayerMovement {
    Stand = 0,
    Asemble,
    WalkLeft,
    WalkRight,
    Count,
}

/// <summary>
/// Values are implicit, so inserting a member shifts every later value. Count sits last at 14, with
/// None counted.
/// </summary>
public enum EPlayerNotif {
    None,
    Message,
    SellItem,
    BuyItem,
    ResetSave,
    LaunchRobot,
    DismountRobot,
    ConnectingToLobby,
    ConnectingToMatch,
    // Arena state
    ArenaWaitingMatchingMyId,
    ArenaWaitingMatchingOtherId,
    ArenaWaitingMatchingGeneral,
    ArenaCancelWaitingMatching,
    ArenaConnectingToMatch,
    Count,
}

/// <summary>
/// Implicit values run from Cadet=0 to Master=4, so the declaration order sets each rank's number.
/// </summary>
public enum EPlayerRank {
    Cadet,
    Mechanic,
    Technician,
    Engineer,
    Master,
}

/// <summary>
/// The only member is a count of 10.
/// </summary>
public enum EPartUnlockAmount {
    Count = 10,
}

/// <summary>
/// Stand is 0, and each IdleN has the value N.
/// </summary>
public enum EGardenReaction {
    Stand = 0,
    Idle1 = 1,
    Idle2 = 2,
    Idle3 = 3,
    Idle4 = 4,
    Idle5 = 5,
    Idle6 = 6,
}

public enum EPlayerConnectionState {
    NotConnected = 0,
    Connecting = 1,
    Connected = 2,
    Disconnect = 3,
}

/// <summary>
/// Most stats form a group of base, Up or Down, and Count members; the last five members stand
/// alone.
/// </summary>
public enum EChipStatus {
    Atk = 0,
    AtkUp = 1,
    AtkCount = 2,
    DamageCap = 3,
    DamageCapDown = 4,
    DamageCount = 5,
    Def = 6,
    DefUp = 7,
    DefCount = 8,
    Recover = 9,
    RecoverPercentage = 10,
    RecoverCount = 11,
    Speed = 12,
    SpeedUp = 13,
    SpeedCount = 14,
    GuardRecover = 15,
    GuardRecoverDown = 16,
    GuardRecoverCount = 17,
    GuardPoint = 18,
    GuardPointDown = 19,
    GuardPointCount = 20,
    CostDecrease = 21,
    CostDecreaseCount = 22,
    CritDmg = 23,
    CritDmgCount = 24,
    ChipSlot = 25,
    ChipSlotCount = 26,
    EN = 27,
    ENCost = 28,
    ENCount = 29,
    ExtraLife = 30,
    Pierce = 31,
    Interval = 32,
    Reflect = 33,
    GoldGain = 34,
}

/// <summary>
/// Four groups of three members each: HP, EN, ENRecover and Guard, each with base, Up and Count.
/// </summary>
public enum ECoreStatus {
    HP = 0,
    HPUp = 1,
    HPCount = 2,
    EN = 3,
    ENUp = 4,
    ENCount = 5,
    ENRecover = 6,
    ENRecoverUp = 7,
    ENRecoverCount = 8,
    Guard = 9,
    GuardUp = 10,
    GuardCount = 11,
}

/// <summary>
/// Two triples, Atk and Def, followed by two pairs, AirRecover and Cost.
/// </summary>
public enum EHeadStatus {
    Atk = 0,
    AtkUp = 1,
    AtkCount = 2,
    Def = 3,
    DefUp = 4,
    DefCount = 5,
    AirRecoverUp = 6,
    AirRecoverCount = 7,
    Cost = 8,
    CostCount = 9,
}

/// <summary>
/// Four pairs, each made of a stat and its Count.
/// </summary>
public enum EArmStatus {
    AtkUp = 0,
    AtkUpCount = 1,
    SpeedUp = 2,
    SpeedUpCount = 3,
    CostDecrease = 4,
    CostDecreaseCount = 5,
    ReLoad = 6,
    ReLoadCount = 7,
}

public enum ELegStatus {
    Stable = 0,
    StableUp = 1,
    StableCount = 2,
    GuardUp = 3,
    GuardUpCount = 4,
    Jump = 5,
    JumpUp = 6,
    JumpCount = 7,
    jumpHeightUp = 8,
    jumpHeightUpCount = 9,
    DashSpeed = 10,
    DashSpeedUp = 11,
    DashSpeedCount = 12
}

/// <summary>
/// Explicit values 0 to 41; base, Up and Count groups mix with single flags such as Homing or
/// Weight.
/// </summary>
public enum EWeaponStatus {
    Atk = 0,
    AtkUp = 1,
    AtkCount = 2,
    Range = 3,
    RangeCount = 4,
    Speed = 5,
    SpeedUp = 6,
    SpeedCount = 7,
    Con = 8,
    ConUp = 9,
    ConCount = 10,
    ShotCount = 11,
    AmmoCount = 12,
    Cost = 13,
    CostCount = 14,
    ReLoad = 15,
    ReLoadCount = 16,
    Homing = 17,
    SpiralLine = 18,
    LineBall = 19,
    ActionTime = 20,
    Reflect = 21,
    ReflectHoming = 22,
    Pierce = 23,
    PierceUp = 24,
    PierceCount = 25,
    Blast = 26,
    BlastUp = 27,
    BlastCount = 28,
    Shock = 29,
    ShockUp = 30,
    ShockCount = 31,
    Poison = 32,
    PoisonUp = 33,
    PoisonCount = 34,
    Cool = 35,
    CoolUp = 36,
    CoolCount = 37,
    Pull = 38,
    PullUp = 39,  
    PullCount = 40,
    Weight = 41,
}

public enum ECoreSlotLevel {
    Basic = 0,
    Middle = 1,
    Advance = 2,
}

public enum EPartCategory {
    Parts = 0,
    Weapon = 1,
    Chip = 2,
}

/// <summary>
/// This enum and the next four each hold only a zero member, so a default value of any of them is
/// that member.
/// </summary>
public enum ESpecialAbilityIndex {
    None = 0
}

public enum ESpecialAbilityUnit {
    a = 0
}

public enum ESpecial {
    None = 0
}

public enum EWeaponBarrageAbility {
    None = 0
}

public enum EWeaponBarrageEvaluate {
    None = 0,
}

/// <summary>
/// Explicit values 0 to 77, covering stat keys from every part kind in one list.
/// </summary>
public enum EPartStatsDisplay {
    HPRegen = 0,
    HPRegenUp = 1,
    Def = 2,
    DefUp = 3,
    DefCount = 4,
    AtkUp = 5,
    AtkCount = 6,
    Guard = 7,
    GuardUp = 8,
    GuardCount = 9,
    GuardRegen = 10,
    GuardRegenUp = 11,
    GuardRegenCount = 12,
    MoveSpeed = 13,
    MoveSpeedUp = 14,
    MoveSpeedCount = 15,
    ENMax = 16,
    ENRegen = 17,
    ENRegenUp = 18,
    ENRegenCount = 19,
    AtkRange = 20,
    AtkRangeCount = 21,
    AtkSpeed = 22,
    AtkSpeedUp = 23,
    AtkSpeedCount = 24,
    IntervalAtk = 25,
    IntervalAtkCount = 26,
    ShotCount = 27,
    Ammo = 28,
    Cost = 29,
    CostCount = 30,
    ReLoad = 31,
    ReLoadCount = 32,
    Homing = 33,
    SpiralLine = 34,
    LineBall = 35,
    ActionTime = 36,
    Reflect = 37,
    ReflectHoming = 38,
    Pierce = 39,
    PierceUp = 40,
    PierceCount = 41,
    Blast = 42,
    BlastUp = 43,
    BlastCount = 44,
    Shock = 45,
    ShockUp = 46,
    ShockCount = 47,
    Poison = 48,
    PoisonUp = 49,
    PoisonCount = 50,
    Cool = 51,
    CoolUp = 52,
    CoolCount = 53,
    Pull = 54,
    PullUp = 55,
    PullCount = 56,
    Weight = 57,
    Stable = 58,
    StableUp = 59,
    StableCount = 60,
    DefUp_1 = 61,
    DefUp_1Count = 62,
    Jump = 63,
    JumpUp = 64,
    JumpCount = 65,
    DashGauge = 66,
    DashSpeedUp = 67,
    DashSpeedCount = 68,
    DashSpeedUp_1 = 69,
    DashSpeedUp_1Count = 70,
    JumpHeightUp = 71,
    JumpHeightUpCount = 72,
    JumpHeightDown = 73,
    JumpHeightDownCount = 74,
    Slot01 = 75,
    Slot02 = 76,
    SpecialQuestClear = 77,
}

/// <summary>
/// Core=0 through Chip=4, mirroring the frame parts plus chip.
/// </summary>
public enum EEquipCostType {
    Core = 0,
    Head = 1,
    Arm = 2,
    Leg = 3,
    Chip = 4,
}
