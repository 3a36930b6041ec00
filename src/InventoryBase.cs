/*
 * Holds the fixed stat tables for every part kind, builds the 30 tournament opponents once when
 * the class is first used, and keeps the player's owned parts. Owned parts arrive whole through
 * LoadPartData. CreateDefaultInventoryPartIfEmpty seeds them only when every list is empty, so
 * calling it after loading still gives an empty save its starter parts. AddPart grows them, filing
 * each part by its type. Each Equip_ wrapper hands the private Equip a part type, a slot and a
 * setter into CPlayerData. Equip writes the slot, recomputes all totals from CPlayerData through
 * UpdatePlayerStats, and then queues the equip event.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Part catalogues, indexed by the part's enum value with entry 0 the empty part, and the
/// player's owned parts. Equipping goes through here so that the player's slots, the stat
/// totals and the equip event stay in step.
/// </summary>
public static class InventoryBase
{
    #region Catalogues
    /// <summary>
    /// Rows are built through the Weapon helper, so the three trailing projectile arguments appear
    /// only on projectile rows and stay zero elsewhere. Weapon energies are zero or negative, as on
    /// every catalogue except cores.
    /// </summary>
    public static WeaponDataStruct[] m_Data = new WeaponDataStruct[]
    {
        Weapon(EWeapon.None, "Bare Fist", EPartSlot.Weapon, EWeaponType.Physical, 2, 3, 0, 0),
        Weapon(EWeapon.Laser, "Laser", EPartSlot.Weapon, EWeaponType.Projectile, 6, 9, -15, 6, 12f, 1.2f, 0, 2f),
        Weapon(EWeapon.Ball, "Ball", EPartSlot.Weapon, EWeaponType.Physical, 9, 13, -10, 14),
        Weapon(EWeapon.Spinner, "Spinner", EPartSlot.Weapon, EWeaponType.Physical, 7, 11, -12, 10),
        Weapon(EWeapon.Katana, "Katana", EPartSlot.Weapon, EWeaponType.Physical, 8, 12, -8, 7),
        Weapon(EWeapon.Rocket, "Rocket", EPartSlot.ShoulderWeapon, EWeaponType.Projectile, 12, 18, -20, 12, 8f, 2.5f, 1, 3f),
        Weapon(EWeapon.MiniMissle, "Mini Missile", EPartSlot.ShoulderWeapon, EWeaponType.Projectile, 5, 8, -12, 8, 10f, 1.5f, 1, 3f),
        Weapon(EWeapon.Drill, "Drill", EPartSlot.Weapon, EWeaponType.Physical, 10, 14, -14, 13),
        Weapon(EWeapon.ENShield, "EN Shield", EPartSlot.Weapon, EWeaponType.ENShield, 10, 10, -18, 9),
        Weapon(EWeapon.Flamethrower, "Flamethrower", EPartSlot.Weapon, EWeaponType.Energy, 6, 10, -16, 9),
        Weapon(EWeapon.Mortar, "Mortar", EPartSlot.ShoulderWeapon, EWeaponType.Projectile, 14, 20, -22, 16, 6f, 3f, 2, 4f),
        Weapon(EWeapon.SpikeBall, "Spike Ball", EPartSlot.Weapon, EWeaponType.Physical, 11, 15, -12, 16),
        Weapon(EWeapon.Axe, "Axe", EPartSlot.Weapon, EWeaponType.Physical, 12, 16, -10, 15),
        Weapon(EWeapon.Sword, "Sword", EPartSlot.Weapon, EWeaponType.Physical, 9, 12, -8, 8),
    };

    /// <summary>
    /// Cores are the only parts with positive m_Energy; heads, arms, legs, chips and weapons all
    /// carry zero or negative energy.
    /// </summary>
    public static CoreDataStruct[] m_CoreData = new CoreDataStruct[]
    {
        new CoreDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.None, m_Name = "None" },
        new CoreDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.Medium, m_Name = "Medium Core", m_HP = 200, m_Energy = 60, m_Weight = 10 },
        new CoreDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.Heavy, m_Name = "Heavy Core", m_HP = 280, m_Energy = 50, m_Weight = 16 },
        new CoreDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.Light, m_Name = "Light Core", m_HP = 150, m_Energy = 75, m_Weight = 6 },
        new CoreDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.Bumblebee, m_Name = "Bumblebee Core", m_HP = 240, m_Energy = 80, m_Weight = 9 },
    };

    /// <summary>
    /// m_ChipSlotCount runs from 1 to 3 across real heads; the empty head at entry 0 leaves it at
    /// its default.
    /// </summary>
    public static HeadDataStruct[] m_HeadData = new HeadDataStruct[]
    {
        new HeadDataStruct { m_PartType = EPartSlot.Head, m_HeadIndex = EHead.None, m_Name = "None" },
        new HeadDataStruct { m_PartType = EPartSlot.Head, m_HeadIndex = EHead.Medium, m_Name = "Medium Head", m_HP = 60, m_Energy = -5, m_Weight = 4, m_ChipSlotCount = 1 },
        new HeadDataStruct { m_PartType = EPartSlot.Head, m_HeadIndex = EHead.Heavy, m_Name = "Heavy Head", m_HP = 90, m_Energy = -8, m_Weight = 7, m_ChipSlotCount = 2 },
        new HeadDataStruct { m_PartType = EPartSlot.Head, m_HeadIndex = EHead.Light, m_Name = "Light Head", m_HP = 45, m_Energy = -3, m_Weight = 2, m_ChipSlotCount = 1 },
        new HeadDataStruct { m_PartType = EPartSlot.Head, m_HeadIndex = EHead.Bumblebee, m_Name = "Bumblebee Head", m_HP = 75, m_Energy = -6, m_Weight = 4, m_ChipSlotCount = 3 },
    };

    public static ArmDataStruct[] m_ArmData = new ArmDataStruct[]
    {
        new ArmDataStruct { m_PartType = EPartSlot.Arm, m_ArmIndex = EArm.None, m_Name = "None" },
        new ArmDataStruct { m_PartType = EPartSlot.Arm, m_ArmIndex = EArm.Medium, m_Name = "Medium Arm", m_HP = 80, m_Energy = -6, m_Weight = 6 },
        new ArmDataStruct { m_PartType = EPartSlot.Arm, m_ArmIndex = EArm.Heavy, m_Name = "Heavy Arm", m_HP = 110, m_Energy = -9, m_Weight = 9 },
        new ArmDataStruct { m_PartType = EPartSlot.Arm, m_ArmIndex = EArm.Light, m_Name = "Light Arm", m_HP = 60, m_Energy = -4, m_Weight = 3 },
        new ArmDataStruct { m_PartType = EPartSlot.Arm, m_ArmIndex = EArm.Bumblebee, m_Name = "Bumblebee Arm", m_HP = 95, m_Energy = -7, m_Weight = 6 },
    };

    /// <summary>
    /// m_LegTypeIndex counts 0 to 3 in row order from Medium, one less than the row position,
    /// because the empty leg holds entry 0 and keeps the default.
    /// </summary>
    public static LegDataStruct[] m_LegData = new LegDataStruct[]
    {
        new LegDataStruct { m_PartType = EPartSlot.Leg, m_LegIndex = ELeg.None, m_Name = "None" },
        new LegDataStruct { m_PartType = EPartSlot.Leg, m_LegIndex = ELeg.Medium, m_Name = "Medium Leg", m_HP = 90, m_Energy = -6, m_Weight = 8, m_LegTypeIndex = 0 },
        new LegDataStruct { m_PartType = EPartSlot.Leg, m_LegIndex = ELeg.Heavy, m_Name = "Heavy Leg", m_HP = 130, m_Energy = -9, m_Weight = 12, m_LegTypeIndex = 1 },
        new LegDataStruct { m_PartType = EPartSlot.Leg, m_LegIndex = ELeg.Light, m_Name = "Light Leg", m_HP = 70, m_Energy = -4, m_Weight = 5, m_LegTypeIndex = 2 },
        new LegDataStruct { m_PartType = EPartSlot.Leg, m_LegIndex = ELeg.Bumblebee, m_Name = "Bumblebee Leg", m_HP = 110, m_Energy = -7, m_Weight = 8, m_LegTypeIndex = 3 },
    };

    /// <summary>
    /// Eight real chips sit at entries 1 to 8, with m_StarAmount from 1 to 5. This is the exact
    /// range the tournament builder picks from with 1 + i % 8.
    /// </summary>
    public static ChipDataStruct[] m_ChipData = new ChipDataStruct[]
    {
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.None, m_Name = "None" },
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.LeftPunch, m_Name = "Left Punch", m_HP = 10, m_Energy = -5, m_StarAmount = 1 },
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.SpinArm, m_Name = "Spin Arm", m_HP = 12, m_Energy = -8, m_StarAmount = 2 },
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.Hook, m_Name = "Hook", m_HP = 14, m_Energy = -8, m_StarAmount = 2 },
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.Fishing, m_Name = "Fishing", m_HP = 16, m_Energy = -10, m_StarAmount = 3 },
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.ShootStance, m_Name = "Shoot Stance", m_HP = 18, m_Energy = -12, m_StarAmount = 3 },
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.RightPunch, m_Name = "Right Punch", m_HP = 10, m_Energy = -5, m_StarAmount = 1 },
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.Tornado, m_Name = "Tornado", m_HP = 20, m_Energy = -14, m_StarAmount = 4 },
        new ChipDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.Typhoon, m_Name = "Typhoon", m_HP = 24, m_Energy = -16, m_StarAmount = 5 },
    };

    /// <summary>
    /// The tournament ladder's 30 opponents, each a step stronger than the one before.
    /// </summary>
    public static CustomMachineData[] m_CustomMachineData = CreateTournamentMachines();

    /// <summary>
    /// The optional projectile values default to zero, and a ProjectileData is created for every
    /// weapon, melee ones included.
    /// </summary>
    private static WeaponDataStruct Weapon(EWeapon index, string name, EPartSlot slot, EWeaponType type, float minDamage, float maxDamage,
        float energy, float weight, float speed = 0f, float fireRate = 0f, int moveType = 0, float duration = 0f)
    {
        WeaponDataStruct data = new WeaponDataStruct();
        // Always Weapon, whatever slot is passed. The hand or shoulder mounting kind goes only
        // into m_WeaponSlot, so every weapon row shares one part type.
        data.m_PartType = EPartSlot.Weapon;
        data.m_WeaponSlot = slot;
        data.m_WeaponIndex = index;
        data.m_WeaponType = type;
        data.m_Name = name;
        data.m_MinDamage = minDamage;
        data.m_MaxDamage = maxDamage;
        data.m_Energy = energy;
        data.m_Weight = weight;
        data.m_ProjectileData = new ProjectileData { speed = speed, fireRate = fireRate, moveType = moveType, duration = duration };
        return data;
    }

    /// <summary>
    /// Every field is a fixed function of the ladder position i, so the 30 machines come out the
    /// same on every run. For example, i = 29 gives stars 15, core 2, head 3, arm 4, leg 1, Ball
    /// and Axe in the hands, MiniMissle and Mortar on the shoulders, and chips 6, 1 and 3.
    /// </summary>
    private static CustomMachineData[] CreateTournamentMachines()
    {
        EWeapon[] handWeapons = { EWeapon.Katana, EWeapon.Ball, EWeapon.Sword, EWeapon.Spinner, EWeapon.Axe, EWeapon.Drill, EWeapon.SpikeBall };
        EWeapon[] shoulderWeapons = { EWeapon.None, EWeapon.MiniMissle, EWeapon.Rocket, EWeapon.Mortar };
        CustomMachineData[] machines = new CustomMachineData[30];

        for (int i = 0; i < machines.Length; i++)
        {
            CustomMachineData machine = new CustomMachineData();
            machine.m_Name = "Contender " + (i + 1);
            machine.m_OwnerName = "Tournament";
            machine.level = i;
            // Integer division raises stars every second opponent: i = 0 and 1 give 1, i = 28 and
            // 29 give 15.
            machine.stars = 1 + i / 2;
            // 1 + x % 4 always lands in 1 to 4, so no opponent gets the empty part at 0. The
            // offsets 0 to 3 keep the four body parts on different values; i = 0 gives core 1,
            // head 2, arm 3, leg 4.
            machine.core = (ECore)(1 + i % 4);
            machine.head = (EHead)(1 + (i + 1) % 4);
            machine.arm = (EArm)(1 + (i + 2) % 4);
            machine.leg = (ELeg)(1 + (i + 3) % 4);
            machine.LWeapon = handWeapons[i % handWeapons.Length];
            // The right hand is empty for the first five opponents. The +3 offset against the left
            // hand's index never wraps to the same weapon, because 3 is not a multiple of 7; i = 5
            // gives Drill left and Ball right.
            machine.RWeapon = i >= 5 ? handWeapons[(i + 3) % handWeapons.Length] : EWeapon.None;
            // This changes every five opponents: i 0 to 4 get None, 5 to 9 MiniMissle, 10 to 14
            // Rocket and 15 to 19 Mortar. Then it wraps, so i 20 to 24 get None again and 25 to 29
            // MiniMissle.
            machine.LShoulderWeapon = shoulderWeapons[(i / 5) % shoulderWeapons.Length];
            // From i = 20, 1 + i % 3 picks indices 1 to 3 and skips the None at 0; i = 20 gives
            // Mortar.
            machine.RShoulderWeapon = i >= 20 ? shoulderWeapons[1 + i % 3] : EWeapon.None;
            // The offsets 0, 3 and 5 differ pairwise mod 8, so every machine carries three
            // different chips, all in 1 to 8.
            machine.chip = (EChip)(1 + i % 8);
            machine.chip2 = (EChip)(1 + (i + 3) % 8);
            machine.chip3 = (EChip)(1 + (i + 5) % 8);
            machines[i] = machine;
        }

        return machines;
    }
    #endregion

    #region Owned parts
    /// <summary>
    /// The player's parts, one list per part type; never null.
    /// </summary>
    public static InventoryPartData m_InventoryPartDataList = new InventoryPartData();

    /// <summary>
    /// Takes the saved parts; a save without them keeps the current ones.
    /// </summary>
    public static void LoadPartData(InventoryPartData partData)
    {
        // A non-null save replaces the whole object rather than merging. Any starter parts added
        // before this call are dropped, and later AddPart calls write into the loaded object.
        if (partData != null)
        {
            m_InventoryPartDataList = partData;
        }
    }

    /// <summary>
    /// A new player starts with one part of each body type, two hand weapons and a chip.
    /// </summary>
    public static void CreateDefaultInventoryPartIfEmpty()
    {
        InventoryPartData parts = m_InventoryPartDataList;

        // One non-empty list anywhere counts as an existing inventory. A player owning only a chip
        // gets no starter body parts.
        if (parts.m_CorePartList.Count > 0 || parts.m_HeadPartList.Count > 0 || parts.m_ArmPartList.Count > 0
            || parts.m_LegPartList.Count > 0 || parts.m_WeaponPartList.Count > 0 || parts.m_ChipPartList.Count > 0)
        {
            return;
        }

        AddPart(StarterPart(new BasePartDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.Medium }));
        AddPart(StarterPart(new BasePartDataStruct { m_PartType = EPartSlot.Head, m_HeadIndex = EHead.Medium }));
        AddPart(StarterPart(new BasePartDataStruct { m_PartType = EPartSlot.Arm, m_ArmIndex = EArm.Medium }));
        AddPart(StarterPart(new BasePartDataStruct { m_PartType = EPartSlot.Leg, m_LegIndex = ELeg.Medium }));
        AddPart(StarterPart(new BasePartDataStruct { m_PartType = EPartSlot.Weapon, m_WeaponIndex = EWeapon.Katana }));
        AddPart(StarterPart(new BasePartDataStruct { m_PartType = EPartSlot.Weapon, m_WeaponIndex = EWeapon.Ball }));
        AddPart(StarterPart(new BasePartDataStruct { m_PartType = EPartSlot.Chip, m_ChipIndex = EChip.LeftPunch }));
    }

    /// <summary>
    /// BasePartDataStruct is a reference type (Equip compares it with null), so EvaluatePartStars
    /// changes the passed object, and that same object is returned.
    /// </summary>
    private static BasePartDataStruct StarterPart(BasePartDataStruct part)
    {
        part.EvaluatePartStars(1, true);
        return part;
    }

    /// <summary>
    /// The list is picked from m_PartType alone. A part whose type matches no case, such as None or
    /// a specific slot like LWeapon, falls through the switch and is not stored. Duplicates are
    /// allowed, since List.Add does no check.
    /// </summary>
    public static void AddPart(BasePartDataStruct part)
    {
        InventoryPartData parts = m_InventoryPartDataList;

        switch (part.m_PartType)
        {
            case EPartSlot.Core:
                parts.m_CorePartList.Add(part);
                break;
            case EPartSlot.Head:
                parts.m_HeadPartList.Add(part);
                break;
            case EPartSlot.Arm:
                parts.m_ArmPartList.Add(part);
                break;
            case EPartSlot.Leg:
                parts.m_LegPartList.Add(part);
                break;
            case EPartSlot.Weapon:
                parts.m_WeaponPartList.Add(part);
                break;
            case EPartSlot.Chip:
                parts.m_ChipPartList.Add(part);
                break;
        }
    }
    #endregion

    #region Equip
    // The flag tells a machine switch (true) from a single change (false); both take the same path.
    public static void Equip_Core(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Core, EPartSlot.Core, equipped => CPlayerData.Core = equipped);
    }

    public static void Equip_Head(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Head, EPartSlot.Head, equipped => CPlayerData.Head = equipped);
    }

    public static void Equip_Arm(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Arm, EPartSlot.Arm, equipped => CPlayerData.Arm = equipped);
    }

    public static void Equip_Leg(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Leg, EPartSlot.Leg, equipped => CPlayerData.Leg = equipped);
    }

    public static void Equip_LWeapon(BasePartDataStruct part, bool isSwitchingMachine)
    {
        // All four weapon wrappers pass EPartSlot.Weapon as the type; only the slot argument tells
        // hand from shoulder, and Equip writes it onto the part.
        Equip(part, EPartSlot.Weapon, EPartSlot.LWeapon, equipped => CPlayerData.LWeapon = equipped);
    }

    public static void Equip_RWeapon(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Weapon, EPartSlot.RWeapon, equipped => CPlayerData.RWeapon = equipped);
    }

    public static void Equip_LShoulderWeapon(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Weapon, EPartSlot.LShoulderWeapon, equipped => CPlayerData.LShoulderWeapon = equipped);
    }

    public static void Equip_RShoulderWeapon(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Weapon, EPartSlot.RShoulderWeapon, equipped => CPlayerData.RShoulderWeapon = equipped);
    }

    public static void Equip_Chip(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Chip, EPartSlot.Chip, equipped => CPlayerData.Chip = equipped);
    }

    public static void Equip_Chip2(BasePartDataStruct part, bool isSwitchingMachine)
    {
        // The three chip wrappers share the Chip type and differ only in the slot written to
        // m_ChipSlot.
        Equip(part, EPartSlot.Chip, EPartSlot.Chip2, equipped => CPlayerData.Chip2 = equipped);
    }

    public static void Equip_Chip3(BasePartDataStruct part, bool isSwitchingMachine)
    {
        Equip(part, EPartSlot.Chip, EPartSlot.Chip3, equipped => CPlayerData.Chip3 = equipped);
    }

    /// <summary>
    /// A null part unequips: the slot gets an empty part of its type, so listeners can clear that
    /// slot; so does a blank part with no type, as a machine that never had a part stores it.
    /// Weapons and chips remember the slot they went into.
    /// </summary>
    private static void Equip(BasePartDataStruct part, EPartSlot partType, EPartSlot slot, System.Action<BasePartDataStruct> setSlot)
    {
        // A replaced part is a fresh object, so the caller's blank part is left untouched. Equip
        // never compares part.m_PartType with partType, so the caller must pass a part of the
        // matching type.
        if (part == null || part.m_PartType == EPartSlot.None)
        {
            part = new BasePartDataStruct();
            part.m_PartType = partType;
        }

        // The caller's object is changed in place. If it is the instance held in
        // m_InventoryPartDataList, that inventory entry now records this slot too.
        if (partType == EPartSlot.Weapon)
        {
            part.m_WeaponSlot = slot;
        }
        else if (partType == EPartSlot.Chip)
        {
            part.m_ChipSlot = slot;
        }

        // The slot is written before the stats are recomputed, and the stats before the event is
        // queued. This way the totals already include the new part when the event goes out.
        setSlot(part);
        UpdatePlayerStats();
        CEventManager.QueueEvent(new CEventPlayer_OnEquipPart(part));
    }

    /// <summary>
    /// Recomputes the player's HP, attack and energy from the equipped parts.
    /// </summary>
    public static void UpdatePlayerStats()
    {
        // The throwaway machine starts with empty parts, so any slot still null in CPlayerData,
        // for example before anything was equipped, counts as its empty part instead of null.
        MachineStruct machine = new MachineStruct();
        machine.CreateEmptyParts();
        machine.m_Core = CPlayerData.Core ?? machine.m_Core;
        machine.m_Head = CPlayerData.Head ?? machine.m_Head;
        machine.m_Arm = CPlayerData.Arm ?? machine.m_Arm;
        machine.m_Leg = CPlayerData.Leg ?? machine.m_Leg;
        machine.m_LWeapon = CPlayerData.LWeapon ?? machine.m_LWeapon;
        machine.m_RWeapon = CPlayerData.RWeapon ?? machine.m_RWeapon;
        machine.m_LShoulderWeapon = CPlayerData.LShoulderWeapon ?? machine.m_LShoulderWeapon;
        machine.m_RShoulderWeapon = CPlayerData.RShoulderWeapon ?? machine.m_RShoulderWeapon;
        machine.m_Chip = CPlayerData.Chip ?? machine.m_Chip;
        machine.m_Chip2 = CPlayerData.Chip2 ?? machine.m_Chip2;
        machine.m_Chip3 = CPlayerData.Chip3 ?? machine.m_Chip3;

        // All four values are overwritten from the machine's totals on every call, so Energy is
        // reset rather than adjusted.
        CPlayerData.HP = machine.GetHPTotal();
        CPlayerData.AtkPower = machine.GetAtkTotal();
        CPlayerData.Energy = machine.GetEnergyTotal();
        CPlayerData.EnergyMax = machine.GetEnergyMaxTotal();
    }
    #endregion
}
