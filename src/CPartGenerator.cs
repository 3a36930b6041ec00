/*
 * Builds a machine part by part, either from random rolls scaled by a win count and a player rank
 * or by copying a CustomMachineData record. CreateMachine and CreateCustomMachine fill a
 * MachineStruct passed by ref in a fixed order: core, head, arm and leg first, then weapons, then
 * chips, because the chip slot count is read from the head just created. Each random part draws
 * its enum index from a range that widens with rank and clamps an out-of-range index to None. It
 * then takes its grade and stars from CrateGradeStar and its level from GetRandomLevel, while
 * custom parts derive their grade from the record's shared star count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static methods do the work; CreateRobotWeapons is the one instance method, so CreateMachine
/// reaches it through the singleton Instance.
/// </summary>
public class CPartGenerator : CSingleton<CPartGenerator> {
    #region Instance Methods
    /// <summary>
    /// Writes into the caller's machine through ref and also returns it. winAmount sets the star
    /// reduction, the level range and the weapon index floor; playerRank widens the index ranges
    /// and feeds the grade roll.
    /// </summary>
    public static MachineStruct CreateMachine(ref MachineStruct machine, int winAmount, int playerRank) {
        machine.m_Core = CreateCorePart(winAmount, playerRank);
        machine.m_Head = CreateHeadPart(winAmount, playerRank);
        machine.m_Arm = CreateArmPart(winAmount, playerRank);
        machine.m_Leg = CreateLegPart(winAmount, playerRank);
        // Must follow the core, head, arm and leg assignments, because CreateRobotWeapons starts
        // its energy total from machine.GetEnergyMaxTotal() on the machine as it stands.
        CSingleton<CPartGenerator>.Instance.CreateRobotWeapons(ref machine, winAmount, playerRank);
        machine.m_Chip = CreateChipPart(winAmount, playerRank);

        // Extra chips depend on the head just rolled: 2 slots add m_Chip2, 3 or more also add
        // m_Chip3, and with 1 slot both keep whatever the passed machine held.
        if (machine.m_Head.GetChipSlotAmount() >= 2) { machine.m_Chip2 = CreateChipPart(winAmount, playerRank); }
        if (machine.m_Head.GetChipSlotAmount() >= 3) { machine.m_Chip3 = CreateChipPart(winAmount, playerRank); }

        return machine;
    }

    /// <summary>
    /// Every part gets the same stars and level from the record; only the part indices differ
    /// between slots.
    /// </summary>
    public static MachineStruct CreateCustomMachine(ref MachineStruct machine, CustomMachineData customMachineData) {
        machine.m_IsRealPlayerData = customMachineData.isRealPlayerData;
        // The m_Custom stat values are copied only for real-player data; otherwise those fields
        // keep what the passed machine already held.
        if (machine.m_IsRealPlayerData == true) {
            machine.m_CustomHP = customMachineData.HP;
            machine.m_CustomEN = customMachineData.EN;
            machine.m_CustomENMax = customMachineData.ENMax;
            machine.m_CustomAtkTotal = customMachineData.AtkTotal;
            machine.m_CustomLWeaponAtk = customMachineData.LWeaponAtk;
            machine.m_CustomRWeaponAtk = customMachineData.RWeaponAtk;
            machine.m_CustomLShoulderWeaponAtk = customMachineData.LShoulderWeaponAtk;
            machine.m_CustomRShoulderWeaponAtk = customMachineData.RShoulderWeaponAtk;
        }
        machine.m_Name = customMachineData.m_Name;
        machine.m_Core = CreateCustomCorePart(customMachineData);
        machine.m_Head = CreateCustomHeadPart(customMachineData);
        machine.m_Arm = CreateCustomArmPart(customMachineData);
        machine.m_Leg = CreateCustomLegPart(customMachineData);
        // All four weapon slots are assigned here, even when the index is None.
        // CreateRobotWeapons, by contrast, may leave the shoulder slots untouched.
        machine.m_LWeapon = CreateCustomWeaponPart(customMachineData, customMachineData.LWeapon);
        machine.m_RWeapon = CreateCustomWeaponPart(customMachineData, customMachineData.RWeapon);
        machine.m_LShoulderWeapon = CreateCustomWeaponPart(customMachineData, customMachineData.LShoulderWeapon);
        machine.m_RShoulderWeapon = CreateCustomWeaponPart(customMachineData, customMachineData.RShoulderWeapon);
        machine.m_Chip = CreateCustomChipPart(customMachineData, customMachineData.chip);

        if (machine.m_Head.GetChipSlotAmount() >= 2) { machine.m_Chip2 = CreateCustomChipPart(customMachineData, customMachineData.chip2); }
        if (machine.m_Head.GetChipSlotAmount() >= 3) { machine.m_Chip3 = CreateCustomChipPart(customMachineData, customMachineData.chip3); }

        return machine;
    }

    /// <summary>
    /// Rolls up to four weapons and places each into a free left or right slot of its kind,
    /// tracking which slots are taken in the four flags. Rolling stops early based on the machine's
    /// running energy total.
    /// </summary>
    private void CreateRobotWeapons(ref MachineStruct machine, int winAmount, int playerRank) {
        // Starts from the frame's energy total; each placed weapon adds its own energy, and the
        // check at the end of every roll uses this sum.
        int machineEnergyMax = machine.GetEnergyMaxTotal();

        List<int> wpnSlotRandomList = new List<int>();
        wpnSlotRandomList.Add(0);
        wpnSlotRandomList.Add(1);
        wpnSlotRandomList.Add(2);
        wpnSlotRandomList.Add(3);

        bool addLeft = false;
        bool addRight = false;
        bool addLeftShoulder = false;
        bool addRightShoulder = false;

        // The int overload of Range excludes its max, so 0 to 4 rolls happen. With 0 rolls, the
        // machine ends with only the empty hand placeholders set below.
        int randomMaxWeaponAmount = UnityEngine.Random.Range(0, 5);

        for (int i = 0; i < randomMaxWeaponAmount; i++) {
            BasePartDataStruct weaponPart = CreateWeaponPart(winAmount, playerRank);

            //If config weapon is shoulder weapon
            if (weaponPart.GetWeaponSlot() == EPartSlot.ShoulderWeapon) {
                // A coin flip picks left (0) or right (1). If one side is taken, the choice is
                // forced to the free side. With both taken it becomes 2, which matches no branch,
                // so the rolled weapon is dropped.
                int slotIndex = UnityEngine.Random.Range(0, 2);
                if (addLeftShoulder && addRightShoulder) { slotIndex = 2; }
                else if (addLeftShoulder) { slotIndex = 1; }
                else if (addRightShoulder) { slotIndex = 0; }

                //Add to left shoulder weapon slot
                if (slotIndex == 0) {
                    addLeftShoulder = true;
                    machine.m_LShoulderWeapon = weaponPart;
                    // The running total feeds the stop check below.
                    machineEnergyMax += machine.m_LShoulderWeapon.GetEnergyTotal();
                } else if (slotIndex == 1) {
                    addRightShoulder = true;
                    machine.m_RShoulderWeapon = weaponPart;
                    machineEnergyMax += machine.m_RShoulderWeapon.GetEnergyTotal();
                }
            }
            //If config weapon is handheld weapon
            else {
                // Same slot rule as for shoulders, applied to the two hand slots.
                int slotIndex = UnityEngine.Random.Range(0, 2);
                if (addLeft && addRight) { slotIndex = 2; }
                else if (addLeft) { slotIndex = 1; }
                else if (addRight) { slotIndex = 0; }

                //Add to left weapon slot
                if (slotIndex == 0) {
                    addLeft = true;
                    machine.m_LWeapon = weaponPart;
                    machineEnergyMax += machine.m_LWeapon.GetEnergyTotal();
                } else if (slotIndex == 1) {
                    addRight = true;
                    machine.m_RWeapon = weaponPart;
                    machineEnergyMax += machine.m_RWeapon.GetEnergyTotal();
                }
            }
            // The roll is 0 to 3, so a total of 4 or more never stops the loop here. For example,
            // with a total of 1, rolls 1, 2 or 3 stop it, a 3 in 4 chance.
            if (machineEnergyMax <= UnityEngine.Random.Range(0, 4)) { break; }
        }

        //If no weapon is added, then replace it with empty part.
        if (machine.m_LWeapon == null) {
            // The slot then holds a part whose weapon index is None rather than null.
            machine.m_LWeapon = new BasePartDataStruct();
            machine.m_LWeapon.m_WeaponIndex = EWeapon.None;
        }
        if (machine.m_RWeapon == null) {
            machine.m_RWeapon = new BasePartDataStruct();
            machine.m_RWeapon.m_WeaponIndex = EWeapon.None;
        }
    }

    /// <summary>
    /// Maps wins to the reduction floor handed to the grade/star roll: 0 wins gives 5, 1 gives 4, 2
    /// or 3 give 3, 4 gives 2, and 5 or more, or any negative count, falls to the else branch and
    /// gives 1.
    /// </summary>
    private static int GetStarReductionMinAmount(int winAmount) {
        int minGradeStarReduction = 2;
        if (winAmount == 0) { minGradeStarReduction = 5; }
        else if (winAmount >= 1 && winAmount < 2) { minGradeStarReduction = 4; }
        else if (winAmount >= 2 && winAmount < 4) { minGradeStarReduction = 3; }
        else if (winAmount >= 4 && winAmount < 5) { minGradeStarReduction = 2; }
        else { minGradeStarReduction = 1; }
        print("Reduction : " + minGradeStarReduction);
        return minGradeStarReduction;
    }

    /// <summary>
    /// The core index comes from Range(1, 4), so 1 to 3; at rank 2 or above it comes from Range(1,
    /// 5), so 1 to 4. The minimum of 1 keeps the index off the enum's value 0.
    /// </summary>
    public static BasePartDataStruct CreateCorePart(int winAmount, int playerRank) {
        int indexMin = 1;   //To ensure this robot has atleast one core part
        int indexMax = 4;

        if (playerRank >= 2) { indexMax++; }

        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Core;
        newMachinePart.m_CoreIndex = (ECore)UnityEngine.Random.Range(indexMin, indexMax);

        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(ECore)).Length;
        // The bound is the count of enum names, so the check assumes values run from 0 without
        // gaps. For example, with 4 names, an index of 4 becomes None.
        if ((int)newMachinePart.m_CoreIndex > maxEnumLength - 1) {
            newMachinePart.m_CoreIndex = ECore.None;
            print("Index out of range, please update game version");
        }

        CrateGradeStar newMachineGradeStar = new CrateGradeStar();
        // More wins give a smaller reduction, and the result is passed with the rank into the
        // grade and star roll.
        newMachineGradeStar.RandomizeGradeStar(playerRank, GetStarReductionMinAmount(winAmount));
        newMachinePart.m_PartGrade = newMachineGradeStar.m_Grade;
        newMachinePart.EvaluatePartStars(newMachineGradeStar.m_Stars);
        // The level depends only on wins; see GetRandomLevel.
        newMachinePart.m_Level = GetRandomLevel(winAmount);

        return newMachinePart;
    }

    /// <summary>
    /// No randomness here: the index comes from the record and is clamped to None if out of range,
    /// the grade is computed from the record's stars, and the level is copied.
    /// </summary>
    public static BasePartDataStruct CreateCustomCorePart(CustomMachineData customMachineData) {
        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Core;
        newMachinePart.m_CoreIndex = customMachineData.core;
        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(ECore)).Length;
        if ((int)newMachinePart.m_CoreIndex > maxEnumLength - 1) {
            newMachinePart.m_CoreIndex = ECore.None;
            print("Index out of range, please update game version");
        }

        newMachinePart.m_PartGrade = CPlayerData.CalculatePartGradeForumla(customMachineData.stars);
        newMachinePart.EvaluatePartStars(customMachineData.stars, true);
        newMachinePart.m_Level = customMachineData.level;

        return newMachinePart;
    }

    /// <summary>
    /// Same scheme as CreateCorePart, using EHead and the m_HeadIndex field.
    /// </summary>
    public static BasePartDataStruct CreateHeadPart(int winAmount, int playerRank) {
        int indexMin = 1;   //To ensure player will always get a working head instead of some random weird head part
        int indexMax = 4;

        if (playerRank >= 2) { indexMax++; }

        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Head;
        // 1 to 3, or 1 to 4 at rank 2 or above.
        newMachinePart.m_HeadIndex = (EHead)UnityEngine.Random.Range(indexMin, indexMax);

        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(EHead)).Length;
        if ((int)newMachinePart.m_HeadIndex > maxEnumLength - 1) {
            newMachinePart.m_HeadIndex = EHead.None;
            print("Index out of range, please update game version");
        }

        CrateGradeStar newMachineGradeStar = new CrateGradeStar();
        newMachineGradeStar.RandomizeGradeStar(playerRank, GetStarReductionMinAmount(winAmount));
        newMachinePart.m_PartGrade = newMachineGradeStar.m_Grade;
        newMachinePart.EvaluatePartStars(newMachineGradeStar.m_Stars);
        newMachinePart.m_Level = GetRandomLevel(winAmount);

        return newMachinePart;
    }

    /// <summary>
    /// Custom counterpart of CreateHeadPart, built the same way as CreateCustomCorePart.
    /// </summary>
    public static BasePartDataStruct CreateCustomHeadPart(CustomMachineData customMachineData) {
        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Head;
        newMachinePart.m_HeadIndex = customMachineData.head;
        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(EHead)).Length;
        if ((int)newMachinePart.m_HeadIndex > maxEnumLength - 1) {
            newMachinePart.m_HeadIndex = EHead.None;
            print("Index out of range, please update game version");
        }

        newMachinePart.m_PartGrade = CPlayerData.CalculatePartGradeForumla(customMachineData.stars);
        newMachinePart.EvaluatePartStars(customMachineData.stars, true);
        newMachinePart.m_Level = customMachineData.level;

        return newMachinePart;
    }

    /// <summary>
    /// Same scheme as CreateCorePart, using EArm: indices 1 to 3, or 1 to 4 at rank 2 or above.
    /// </summary>
    public static BasePartDataStruct CreateArmPart(int winAmount, int playerRank) {
        int indexMin = 1;
        int indexMax = 4;

        if (playerRank >= 2) { indexMax++; }

        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Arm;
        newMachinePart.m_ArmIndex = (EArm)UnityEngine.Random.Range(indexMin, indexMax);

        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(EArm)).Length;
        if ((int)newMachinePart.m_ArmIndex > maxEnumLength - 1) {
            newMachinePart.m_ArmIndex = EArm.None;
            print("Index out of range, please update game version");
        }

        CrateGradeStar newMachineGradeStar = new CrateGradeStar();
        newMachineGradeStar.RandomizeGradeStar(playerRank, GetStarReductionMinAmount(winAmount));
        newMachinePart.m_PartGrade = newMachineGradeStar.m_Grade;
        newMachinePart.EvaluatePartStars(newMachineGradeStar.m_Stars);
        newMachinePart.m_Level = GetRandomLevel(winAmount);

        return newMachinePart;
    }

    public static BasePartDataStruct CreateCustomArmPart(CustomMachineData customMachineData) {
        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Arm;
        newMachinePart.m_ArmIndex = customMachineData.arm;
        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(EArm)).Length;
        if ((int)newMachinePart.m_ArmIndex > maxEnumLength - 1) {
            newMachinePart.m_ArmIndex = EArm.None;
            print("Index out of range, please update game version");
        }

        newMachinePart.m_PartGrade = CPlayerData.CalculatePartGradeForumla(customMachineData.stars);
        newMachinePart.EvaluatePartStars(customMachineData.stars, true);
        newMachinePart.m_Level = customMachineData.level;

        return newMachinePart;
    }

    /// <summary>
    /// Same scheme as CreateCorePart, using ELeg: indices 1 to 3, or 1 to 4 at rank 2 or above.
    /// </summary>
    public static BasePartDataStruct CreateLegPart(int winAmount, int playerRank) {
        int indexMin = 1;
        int indexMax = 4;

        if (playerRank >= 2) { indexMax++; }

        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Leg;
        newMachinePart.m_LegIndex = (ELeg)UnityEngine.Random.Range(indexMin, indexMax);

        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(ELeg)).Length;
        if ((int)newMachinePart.m_LegIndex > maxEnumLength - 1) {
            newMachinePart.m_LegIndex = ELeg.None;
            print("Index out of range, please update game version");
        }

        CrateGradeStar newMachineGradeStar = new CrateGradeStar();
        newMachineGradeStar.RandomizeGradeStar(playerRank, GetStarReductionMinAmount(winAmount));
        newMachinePart.m_PartGrade = newMachineGradeStar.m_Grade;
        newMachinePart.EvaluatePartStars(newMachineGradeStar.m_Stars);
        newMachinePart.m_Level = GetRandomLevel(winAmount);

        return newMachinePart;
    }

    public static BasePartDataStruct CreateCustomLegPart(CustomMachineData customMachineData) {
        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Leg;
        newMachinePart.m_LegIndex = customMachineData.leg;
        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(ELeg)).Length;
        if ((int)newMachinePart.m_LegIndex > maxEnumLength - 1) {
            newMachinePart.m_LegIndex = ELeg.None;
            print("Index out of range, please update game version");
        }

        newMachinePart.m_PartGrade = CPlayerData.CalculatePartGradeForumla(customMachineData.stars);
        newMachinePart.EvaluatePartStars(customMachineData.stars, true);
        newMachinePart.m_Level = customMachineData.level;

        return newMachinePart;
    }

    /// <summary>
    /// Chip indices start at 0, unlike the frame parts: 0 to 2, or 0 to 3 at rank 2 or above.
    /// </summary>
    public static BasePartDataStruct CreateChipPart(int winAmount, int playerRank) {
        int indexMin = 0;
        int indexMax = 3;

        if (playerRank >= 2) { indexMax++; }

        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Chip;
        newMachinePart.m_ChipIndex = (EChip)UnityEngine.Random.Range(indexMin, indexMax);

        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(EChip)).Length;
        if ((int)newMachinePart.m_ChipIndex > maxEnumLength - 1) {
            newMachinePart.m_ChipIndex = EChip.None;
            print("Index out of range, please update game version");
        }

        CrateGradeStar newMachineGradeStar = new CrateGradeStar();
        newMachineGradeStar.RandomizeGradeStar(playerRank, GetStarReductionMinAmount(winAmount));
        newMachinePart.m_PartGrade = newMachineGradeStar.m_Grade;
        newMachinePart.EvaluatePartStars(newMachineGradeStar.m_Stars);
        newMachinePart.m_Level = GetRandomLevel(winAmount);

        return newMachinePart;
    }

    /// <summary>
    /// The index is passed separately, so one method serves chip, chip2 and chip3 from the same
    /// record.
    /// </summary>
    public static BasePartDataStruct CreateCustomChipPart(CustomMachineData customMachineData, EChip partIndex) {
        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Chip;
        newMachinePart.m_ChipIndex = partIndex;
        int maxEnumLength = System.Enum.GetNames(typeof(EChip)).Length;
        if ((int)newMachinePart.m_ChipIndex > maxEnumLength - 1) {
            newMachinePart.m_ChipIndex = EChip.None;
            print("Index out of range, please update game version");
        }
        newMachinePart.m_PartGrade = CPlayerData.CalculatePartGradeForumla(customMachineData.stars);
        newMachinePart.EvaluatePartStars(customMachineData.stars, true);
        newMachinePart.m_Level = customMachineData.level;
        return newMachinePart;
    }

    /// <summary>
    /// The weapon range starts at 0 to 7. The floor rises to 1 once the player has any win or a
    /// rank above 1, and the ceiling grows by one at rank 2 and again at rank 4.
    /// </summary>
    public static BasePartDataStruct CreateWeaponPart(int winAmount, int playerRank) {
        int indexMin = 0;
        int indexMax = 8;

        if (playerRank > 1 || winAmount >= 1) { indexMin++; }
        if (playerRank >= 2) { indexMax++; }
        // Example: rank 4 with 3 wins gives Range(1, 10), so indices 1 to 9; rank 0 with no wins
        // gives 0 to 7.
        if (playerRank >= 4) { indexMax++; }

        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Weapon;
        newMachinePart.m_WeaponIndex = (EWeapon)UnityEngine.Random.Range(indexMin, indexMax);

        //Check for unexisting part index (eg. index out of int range)
        int maxEnumLength = System.Enum.GetNames(typeof(EWeapon)).Length;
        if ((int)newMachinePart.m_WeaponIndex > maxEnumLength - 1) {
            newMachinePart.m_WeaponIndex = EWeapon.None;
            print("Index out of range, please update game version");
        }

        CrateGradeStar newMachineGradeStar = new CrateGradeStar();
        newMachineGradeStar.RandomizeGradeStar(playerRank, GetStarReductionMinAmount(winAmount));
        newMachinePart.m_PartGrade = newMachineGradeStar.m_Grade;
        newMachinePart.EvaluatePartStars(newMachineGradeStar.m_Stars);
        newMachinePart.m_Level = GetRandomLevel(winAmount);

        return newMachinePart;
    }

    public static BasePartDataStruct CreateCustomWeaponPart(CustomMachineData customMachineData, EWeapon partIndex) {
        BasePartDataStruct newMachinePart = new BasePartDataStruct();
        newMachinePart.m_PartType = EPartSlot.Weapon;
        int maxEnumLength = System.Enum.GetNames(typeof(EWeapon)).Length;
        // The index is validated before it is stored, with the same result as the
        // clamp-after-assign form in the other methods.
        if ((int)partIndex > maxEnumLength - 1) {
            newMachinePart.m_WeaponIndex = EWeapon.None;
            print("Index out of range, please update game version");
        } else {
            newMachinePart.m_WeaponIndex = partIndex;
        }
        // For real-player data, the weapon gets only its type and index; grade, stars and level
        // keep their defaults.
        if (customMachineData.isRealPlayerData == true) { return newMachinePart; }

        newMachinePart.m_PartGrade = CPlayerData.CalculatePartGradeForumla(customMachineData.stars);
        newMachinePart.EvaluatePartStars(customMachineData.stars, true);
        newMachinePart.m_Level = customMachineData.level;
        return newMachinePart;
    }

    /// <summary>
    /// The int Range excludes its max. With 9 wins the level is 3 to 8. With 0 wins, Range(0, 0)
    /// returns 0, and 1 win also yields 0.
    /// </summary>
    private static int GetRandomLevel(int winAmount) {
        return UnityEngine.Random.Range(winAmount / 3, winAmount);
    }
    #endregion
}
