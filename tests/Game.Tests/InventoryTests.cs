/*
 * Plays the inventory screen the way a player does, through its card, slot and sort controls, and
 * checks the effects on CPlayerData, the owned-part lists and the screen widgets. Each test first
 * calls OpenMenu, which starts the game, gets past the tutorial, waits for its overlay to close
 * and caches the screen, its part images and the side-card drop area. Listeners on equip, fuse and
 * opened-screen events collect into m_Events, which the tests read for the last or only event of a
 * kind. Actions run through small helpers that press and release and then step one frame, so
 * assertions see the settled state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static InventoryScreen;

/// <summary>
/// The inventory screen as the player uses it: cards tapped and dragged onto slots or onto the
/// side card, slots dragged out, sort buttons pressed, machines switched.
/// </summary>
public class InventoryTests : GameTest
{
    InventoryMainUI m_Screen;
    PartImage_ScriptableObject m_Images;
    UpgradeAreaUI m_SideCardArea;
    /// <summary>
    /// Collects every equip, fuse and opened-screen event since OpenMenu, in the order they
    /// arrived.
    /// </summary>
    readonly List<CEvent> m_Events = new List<CEvent>();

    InventoryPartData Owned { get { return InventoryBase.m_InventoryPartDataList; } }
    PartUI[] Cards { get { return InventoryScreen.Cards(m_Screen); } }

    /// <summary>
    /// The game started by a player past the tutorial (which strips a new player's robot and leads
    /// the screen, until the online data is in and it reads the saved step), then the menu's
    /// inventory screen.
    /// </summary>
    void OpenMenu()
    {
        // Listeners go on before StartGame so events raised while the game starts are collected
        // too.
        CEventManager.AddListener<CEventPlayer_OnEquipPart>(m_Events.Add);
        CEventManager.AddListener<CEventPlayer_OnFuseParts>(m_Events.Add);
        CEventManager.AddListener<CEventPlayer_OpenedScreen>(m_Events.Add);
        StartGame();
        PastTheTutorial();
        TutorialManager tutorial = Find<StartPlayerNameScreen>().m_Tutorial;
        // Fails the test if the tutorial overlay hasn't closed within five seconds of engine time.
        Assert.True(EngineHost.StepUntil(() => !tutorial.gameObject.activeSelf, 5f));

        m_Screen = Find<InventoryMainUI>();
        m_Images = m_Screen.m_SidePartUI.m_ImageList;
        m_SideCardArea = InventoryScreen.Part<UpgradeAreaUI>(m_Screen, area => true);
        // Reset so the fuse test can tell that its own fuse set the flag.
        CPlayerData.m_HasFusedPart = false;
        EngineHost.Step();
    }

    SlotAreaUI Slot(EPartSlot partSlot)
    {
        return InventoryScreen.Slot(m_Screen, partSlot);
    }

    /// <summary>
    /// Shows the weapon or chip of one slot, as the robot page does.
    /// </summary>
    UIEquipPartListener SlotDisplay(EPartSlot partSlot)
    {
        return InventoryScreen.Part<UIEquipPartListener>(m_Screen, display => display.m_WeaponSlot == partSlot);
    }

    /// <summary>The sort menu opened, and its button of the key whose first press sorts this way.</summary>
    SortUI SortButton(ESortMethod normal)
    {
        // Opens the sort menu and steps a frame so its buttons are active before one is picked by
        // its first-press method.
        InventoryScreen.Part<SortUI_Group>(m_Screen, group => true).OpenScreen();
        EngineHost.Step();
        return InventoryScreen.Part<SortUI>(m_Screen, sort => sort.m_SortMethod == normal);
    }

    /// <summary>
    /// Builds a part whose core, head, arm and leg indices all take the same value; the weapon and
    /// chip indices take it only for that type and are None otherwise, so weapon and chip parts
    /// differ only in the index that matters.
    /// </summary>
    static BasePartDataStruct Part(EPartSlot type, int index, int level = 0, int grade = 0, int stars = 1)
    {
        return new BasePartDataStruct
        {
            m_PartType = type, m_CoreIndex = (ECore)index, m_HeadIndex = (EHead)index, m_ArmIndex = (EArm)index,
            m_LegIndex = (ELeg)index, m_WeaponIndex = type == EPartSlot.Weapon ? (EWeapon)index : EWeapon.None,
            m_ChipIndex = type == EPartSlot.Chip ? (EChip)index : EChip.None, m_Level = level, m_PartGrade = grade, m_StarsAmount = stars,
        };
    }

    static BasePartDataStruct Equipped(EPartSlot slot)
    {
        // Reads the CPlayerData static property named after the slot, so every slot name used must
        // match a property name.
        return (BasePartDataStruct)typeof(CPlayerData).GetProperty(slot.ToString()).GetValue(null);
    }

    void Open(EInventoryIndex group)
    {
        m_Screen.GoToInventoryGroup((int)group);
        EngineHost.Step();
    }

    void Tap(PartUI card)
    {
        // A press followed by a release without moving counts as a tap on the card.
        card.OnPress();
        card.OnRelease();
        EngineHost.Step();
    }

    void SetCoins(int amount)
    {
        CEventManager.QueueEvent(new CEventPlayer_SetCoin(amount));
        EngineHost.Step();
    }

    [Fact]
    public void OpeningAGroupShowsACardPerPartAndATapFillsTheSideCard()
    {
        OpenMenu();
        BasePartDataStruct heavyHead = Part(EPartSlot.Head, (int)EHead.Heavy, level: 4, grade: 1, stars: 3);
        InventoryBase.AddPart(heavyHead);

        Open(EInventoryIndex.Head);

        Assert.Equal(Owned.m_HeadPartList, Cards.Select(c => c.m_PartData));
        // The added head is second because it was added after the starter head already owned.
        Assert.Same(m_Images.m_HeadImageList[(int)EHead.Heavy], Cards[1].m_PartImage.sprite);
        // A newly added part shows the new badge until it is tapped.
        Assert.True(Cards[1].m_NewPartText.activeSelf);
        Assert.False(m_Screen.m_SidePartUI.gameObject.activeSelf);
        Assert.Equal(EScreen.InventoryHead, m_Events.OfType<CEventPlayer_OpenedScreen>().Last().m_ScreenOpened);

        Tap(Cards[1]);

        PartUI side = m_Screen.m_SidePartUI;
        Assert.True(side.gameObject.activeSelf);
        Assert.Equal("Heavy Head", side.m_NameText.text);
        Assert.Equal(heavyHead.GetHPTotal().ToString(), side.m_HPText.text);
        // Level 4 is shown as 5.
        Assert.Equal("5", side.m_LevelText.text);
        Assert.Equal("2", side.m_ChipSlotText.text);
        // The lit star is (stars + 5 × grade − 1) mod 5: with 3 stars and grade 1 that is 7 mod 5,
        // the third star.
        Assert.True(side.m_StarUI.m_StarGroup[(3 + 5 * 1 - 1) % 5].activeSelf);
        Assert.False(Cards[1].m_NewPartText.activeSelf);

        SlotAreaUI rightSlot = Slot(EPartSlot.RWeapon);
        // Tapping an empty weapon slot jumps to the weapon group, listing the owned Katana and
        // Ball, and hides the side card.
        rightSlot.OnPressSlotArea();
        rightSlot.OnReleaseSlotArea();
        EngineHost.Step();

        Assert.Equal(EInventoryIndex.Weapon, m_Screen.m_CurrentInventoryGroupIndex);
        Assert.Equal(new[] { "Katana", "Ball" }, Cards.Select(c => c.m_PartData.GetName()));
        Assert.False(side.gameObject.activeSelf);
    }

    [Fact]
    public void SortButtonOrdersTheOpenGroupThenReversesIt()
    {
        OpenMenu();
        InventoryBase.AddPart(Part(EPartSlot.Head, (int)EHead.Light));
        InventoryBase.AddPart(Part(EPartSlot.Head, (int)EHead.Heavy));
        InventoryBase.AddPart(Part(EPartSlot.Head, (int)EHead.Bumblebee));
        Open(EInventoryIndex.Head);
        SortUI sort = SortButton(ESortMethod.HP_Ascending);

        sort.OnPressSort();
        // HP ascending puts the Bumblebee head between Medium and Heavy; the second press of the
        // same button reverses the order.
        Assert.Equal(new[] { "Light Head", "Medium Head", "Bumblebee Head", "Heavy Head" }, Cards.Select(c => c.m_NameText.text));

        sort.OnPressSort();
        Assert.Equal(new[] { "Heavy Head", "Bumblebee Head", "Medium Head", "Light Head" }, Cards.Select(c => c.m_NameText.text));
        // Sorting reorders the owned list itself, not just the cards shown.
        Assert.Equal(Owned.m_HeadPartList, Cards.Select(c => c.m_PartData));
    }

    [Fact]
    public void DraggingCardsOntoSlotsEquipsThemAndDraggingOutUnequips()
    {
        OpenMenu();
        SlotAreaUI coreSlot = Slot(EPartSlot.Core);
        SlotAreaUI leftSlot = Slot(EPartSlot.LWeapon);
        SlotAreaUI rightSlot = Slot(EPartSlot.RWeapon);
        UIEquipPartListener leftDisplay = SlotDisplay(EPartSlot.LWeapon);
        GameObject buildPrompt = Find<TapToBuildUI>().m_TextImageDisplay;
        Assert.True(buildPrompt.activeSelf);

        Open(EInventoryIndex.Core);
        DragCard(Cards[0], coreSlot);

        Assert.Same(Owned.m_CorePartList[0], CPlayerData.Core);
        Assert.Same(CPlayerData.Core, m_Events.OfType<CEventPlayer_OnEquipPart>().Last().m_PartData);
        Assert.False(buildPrompt.activeSelf);
        // Equipping a core sets the robot's HP to that core's total and hides the tap-to-build
        // prompt.
        Assert.Equal(CPlayerData.Core.GetHPTotal(), CPlayerData.HP);

        Open(EInventoryIndex.Weapon);
        BasePartDataStruct katana = Cards[0].m_PartData;
        DragCard(Cards[0], leftSlot);
        Assert.Same(katana, CPlayerData.LWeapon);
        Assert.Equal("Katana", leftDisplay.m_TextBtm.text);

        // A part already on the left slot dragged to the right moves there, emptying the left
        // slot.
        DragCard(Cards[0], rightSlot);
        Assert.Same(katana, CPlayerData.RWeapon);
        Assert.True(CPlayerData.LWeapon.IsEmptyPart());
        Assert.Equal("Drag here", leftDisplay.m_TextBtm.text);

        // A card dropped on no target changes nothing that is equipped.
        DragCard(Cards[1], null);
        Assert.True(CPlayerData.LWeapon.IsEmptyPart());
        Assert.Same(katana, CPlayerData.RWeapon);

        // Pressing on the slot and moving the mouse 200 pixels before leaving and releasing drags
        // the weapon out, which unequips it.
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        rightSlot.HoverToEquipSlotArea();
        rightSlot.OnPressSlotArea();
        Input.mousePosition = new Vector3(600f, 300f, 0f);
        EngineHost.Step();
        rightSlot.ExitEquipSlotArea();
        rightSlot.OnReleaseSlotArea();
        EngineHost.Step();
        Assert.True(CPlayerData.RWeapon.IsEmptyPart());
        // The unequip raises an equip event for the slot that was emptied.
        Assert.Equal(EPartSlot.RWeapon, m_Events.OfType<CEventPlayer_OnEquipPart>().Last().m_PartData.m_WeaponSlot);
    }

    [Fact]
    public void TheSlotsShowTheSavedWeaponAndChipAfterARestart()
    {
        OpenMenu();
        BasePartDataStruct katana = Owned.m_WeaponPartList[0], chip = Owned.m_ChipPartList[0];
        InventoryBase.Equip_LWeapon(katana, false);
        InventoryBase.Equip_Chip(chip, false);
        QuitGame();

        StartGame();
        m_Screen = Find<InventoryMainUI>();

        // After the restart the inventory screen starts closed, yet its slot displays already show
        // the saved weapon and chip.
        Assert.False(m_Screen.m_ScreenGroup.activeSelf);
        Assert.Equal(katana.GetName(), SlotDisplay(EPartSlot.LWeapon).m_TextBtm.text);
        Assert.Equal(chip.GetName(), SlotDisplay(EPartSlot.Chip).m_TextBtm.text);
        // The slot's placeholder is the scene's, not the loaded part's.
        Open(EInventoryIndex.Main);
        // Unequipping shows the scene's placeholder text, so the loaded part's name is not left
        // behind.
        InventoryBase.Equip_LWeapon(null, false);
        EngineHost.Step();
        Assert.Equal("Drag here", SlotDisplay(EPartSlot.LWeapon).m_TextBtm.text);
    }

    [Fact]
    public void DroppingACardOnTheSideCardFusesItForCoins()
    {
        OpenMenu();
        NotEnoughMoneyScreen warning = Find<NotEnoughMoneyScreen>();
        InventoryBase.AddPart(Part(EPartSlot.Head, (int)EHead.Light));
        BasePartDataStruct target = Owned.m_HeadPartList[0];
        Open(EInventoryIndex.Head);
        Tap(Cards[0]);

        // The check runs mid-drag over the side card: the fuse indicator shows and the EXP bar
        // previews half full.
        DragCard(Cards[1], m_SideCardArea, () =>
        {
            Assert.True(m_Screen.m_SidePartUI.m_FuseIndicatorGroup.activeSelf);
            Assert.Equal(0.5f, m_Screen.m_SidePartUI.m_EXPBarVisualized.fillAmount);
        });

        // Fusing costs 100 of the 1000 starting coins, gives the target 50 EXP and removes the fed
        // card.
        Assert.Equal(900, CPlayerData.CoinAmount);
        Assert.Equal(50, target.m_CurrentExp);
        Assert.Equal(new[] { target }, Owned.m_HeadPartList);
        Assert.Single(Cards);
        Assert.False(m_Events.OfType<CEventPlayer_OnFuseParts>().Single().m_IsRecurringUser);
        Assert.True(CPlayerData.m_HasFusedPart);
        Assert.False(m_Screen.m_SidePartUI.m_FuseIndicatorGroup.activeSelf);

        // One coin below the target's fuse price: the warning shows and nothing is spent, fed or
        // removed.
        SetCoins(target.GetCoinAmountRequiredToFuse() - 1);
        InventoryBase.AddPart(Part(EPartSlot.Head, (int)EHead.Light));
        Open(EInventoryIndex.Head);
        Tap(Cards[0]);
        DragCard(Cards[1], m_SideCardArea);

        Assert.True(warning.m_ScreenGroup.activeSelf);
        // The warning closes only through its single button.
        warning.m_ScreenGroup.GetComponentsInChildren<UIButtonFunction>().Single().HideObject();
        Assert.False(warning.m_ScreenGroup.activeSelf);
        Assert.Equal(99, CPlayerData.CoinAmount);
        Assert.Equal(50, target.m_CurrentExp);
        Assert.Equal(2, Owned.m_HeadPartList.Count);
        Assert.Single(m_Events.OfType<CEventPlayer_OnFuseParts>());
    }

    [Fact]
    public void APartTheRobotWearsIsNotFed()
    {
        OpenMenu();
        BasePartDataStruct worn = Part(EPartSlot.Head, (int)EHead.Light);
        InventoryBase.AddPart(worn);
        InventoryBase.Equip_Head(worn, false);
        Open(EInventoryIndex.Head);
        Tap(Cards[0]);

        // A worn part dragged onto the side card shows no fuse indicator and is not consumed; no
        // coins are taken.
        DragCard(Cards[1], m_SideCardArea, () => Assert.False(m_Screen.m_SidePartUI.m_FuseIndicatorGroup.activeSelf));

        Assert.Equal(1000, CPlayerData.CoinAmount);
        Assert.Equal(0, Owned.m_HeadPartList[0].m_CurrentExp);
        Assert.Contains(worn, Owned.m_HeadPartList);
        Assert.Same(worn, CPlayerData.Head);
    }

    [Fact]
    public void TheSideCardShowsAPartsEnergyCostWithOneMinus()
    {
        OpenMenu();
        Open(EInventoryIndex.Chip);

        // The starter chip, Left Punch, costs 5.
        Tap(Cards[0]);

        Assert.Equal("-5", m_Screen.m_SidePartUI.m_EnergyText.text);
    }

    [Fact]
    public void APartAnotherMachineHoldsIsNotFed()
    {
        OpenMenu();
        // Machine 0 keeps the katana while machine 1 is selected; the ball is fed the katana.
        InventoryBase.Equip_LWeapon(Owned.m_WeaponPartList[0], false);
        Find<MachineSwitchUI>().OnPressSwitchMachine(1);
        Open(EInventoryIndex.Weapon);
        // Cards[1] is the Ball, placed on the side card before the katana is dragged onto it.
        Tap(Cards[1]);

        DragCard(Cards[0], m_SideCardArea);

        Assert.Equal(1000, CPlayerData.CoinAmount);
        Assert.Equal(2, Owned.m_WeaponPartList.Count);
    }

    [Fact]
    public void SwitchingMachinesStoresTheRobotAndRestoresItOnReturn()
    {
        OpenMenu();
        MachineSwitchUI machines = Find<MachineSwitchUI>();
        TextMeshProUGUI leftName = Scenes.Labels[ETextType.LHandWeapon];
        BasePartDataStruct core = Owned.m_CorePartList[0];
        BasePartDataStruct katana = Owned.m_WeaponPartList[0];
        InventoryBase.Equip_Core(core, false);
        InventoryBase.Equip_LWeapon(katana, false);
        EngineHost.Step();
        int hp = CPlayerData.HP;

        UnityEngine.Analytics.Analytics.Sent.Clear();
        machines.OnPressSwitchMachine(1);
        // Pressing the already-selected machine again sends no second swap event.
        machines.OnPressSwitchMachine(1);
        EngineHost.Step();

        Assert.Equal(new[] { "SwapMachine" }, UnityEngine.Analytics.Analytics.Sent.Select(e => e.name));
        Assert.Equal(1, CPlayerData.m_CurrentSelectedMachineIndex);
        Assert.True(CPlayerData.Core.IsEmptyPart());
        Assert.Equal("Drag here", leftName.text);
        // Switching away stores machine 0's robot in m_Machine1, including its core and name, and
        // empties the current robot.
        Assert.Same(core, CPlayerData.m_Machine1.m_Core);
        Assert.Equal("Robo", CPlayerData.m_Machine1.m_Name);
        CPlayerData.RobotName = "Second";

        machines.OnPressSwitchMachine(0);
        EngineHost.Step();

        Assert.Same(core, CPlayerData.Core);
        Assert.Same(katana, CPlayerData.LWeapon);
        Assert.Equal("Katana", leftName.text);
        Assert.Equal("Robo", CPlayerData.RobotName);
        Assert.Equal(hp, CPlayerData.HP);
        // Switching back stores machine 1's robot, renamed Second, in m_Machine2 and restores
        // machine 0's parts, name and HP.
        Assert.Equal("Second", CPlayerData.m_Machine2.m_Name);
    }

    /// <summary>
    /// The price is the target's; EXP comes from the fed part's grade and level, several levels
    /// can come at once, and a part at the top level takes nothing and costs nothing.
    /// </summary>
    [Theory]
    [InlineData(10, 2, 3, 1, 4, 5200, 0, 10, 105)]
    [InlineData(0, 0, 1, 1, 10, 1000, 900, 5, 85)]
    [InlineData(48, 0, 1, 4, 30, 5000, 100, 49, 1500)]
    [InlineData(49, 0, 1, 4, 49, 5000, 5000, 49, 0)]
    public void FuseCostAndLevelUp(int level, int grade, int stars, int fedGrade, int fedLevel, int coins,
        int coinsLeft, int levelAfter, int expAfter)
    {
        // Rows read as: target level, grade and stars; fed grade and level; coins before and
        // after; target level and EXP after. Example: a level 0 target costs 100 of 1000 coins and
        // jumps to level 5 with 85 EXP; a level 49 target is left unchanged and costs nothing.
        OpenMenu();
        SetCoins(coins);
        Owned.m_HeadPartList.Clear();
        BasePartDataStruct target = Part(EPartSlot.Head, (int)EHead.Medium, level, grade, stars);
        BasePartDataStruct fed = Part(EPartSlot.Head, (int)EHead.Light, fedLevel, fedGrade);
        InventoryBase.AddPart(target);
        InventoryBase.AddPart(fed);
        Open(EInventoryIndex.Head);
        Tap(Cards[0]);
        float preview = -1f;

        // Records the EXP bar's preview during the drag so it can be compared with the target's
        // ratio after the fuse.
        DragCard(Cards[1], m_SideCardArea, () => preview = m_Screen.m_SidePartUI.m_EXPBarVisualized.fillAmount);

        Assert.Equal(coinsLeft, CPlayerData.CoinAmount);
        Assert.Equal(levelAfter, target.m_Level);
        Assert.Equal(expAfter, target.m_CurrentExp);
        // The fed part is removed exactly when coins were spent.
        Assert.Equal(coinsLeft != coins, !Owned.m_HeadPartList.Contains(fed));
        if (coinsLeft != coins)
            Assert.Equal(target.m_EXPRatio, preview);
    }

    /// <summary>
    /// Each key sorts its group one way on the first press and the other way on the second;
    /// weapons asked for HP fall back to catalogue order.
    /// </summary>
    [Theory]
    [InlineData(EInventoryIndex.Weapon, ESortMethod.HP_Ascending, ESortMethod.HP_Descending, "Index")]
    [InlineData(EInventoryIndex.Weapon, ESortMethod.Atk_Ascending, ESortMethod.Atk_Descending, "Atk")]
    [InlineData(EInventoryIndex.Core, ESortMethod.Energy_Ascending, ESortMethod.Energy_Descending, "Energy")]
    [InlineData(EInventoryIndex.Arm, ESortMethod.Energy_Ascending, ESortMethod.Energy_Descending, "EnergyCost")]
    [InlineData(EInventoryIndex.Leg, ESortMethod.Level_Ascending, ESortMethod.Level_Descending, "Level")]
    [InlineData(EInventoryIndex.Chip, ESortMethod.Index_Ascending, ESortMethod.Index_Descending, "Index")]
    [InlineData(EInventoryIndex.Core, ESortMethod.Stars_Ascending, ESortMethod.Stars_Descending, "Stars")]
    public void SortOrderPerKey(EInventoryIndex group, ESortMethod normal, ESortMethod inverse, string key)
    {
        OpenMenu();
        // The group and part type share names, so the slot type can be parsed from the group's
        // name.
        EPartSlot type = (EPartSlot)Enum.Parse(typeof(EPartSlot), group.ToString());
        // The owned list is found by the field name m_ plus the group plus PartList, so a group
        // whose field doesn't follow that pattern would fail here.
        List<BasePartDataStruct> parts = (List<BasePartDataStruct>)typeof(InventoryPartData).GetField("m_" + group + "PartList").GetValue(Owned);
        parts.Clear();
        // Values chosen so each key gives four different results, which the distinct-count check
        // below requires; the grade of 1 on the first part separates star rarity from plain stars.
        int[] index = { 3, 1, 4, 2 }, level = { 2, 0, 3, 1 }, stars = { 2, 5, 1, 3 }, grade = { 1, 0, 0, 0 };
        for (int i = 0; i < 4; i++)
            InventoryBase.AddPart(Part(type, index[i], level[i], grade[i], stars[i]));
        Func<BasePartDataStruct, int> keyOf = key switch
        {
            "Atk" => p => p.GetAtkPowerTotalBasedOnWeight(),
            "Energy" => p => p.GetEnergyTotal(),
            "EnergyCost" => p => p.GetEnergyTotal(true),
            "Level" => p => p.m_Level,
            "Stars" => p => p.GetRarity(),
            _ => p => (int)p.m_WeaponIndex + (int)p.m_ChipIndex,
        };
        Open(group);
        SortUI sort = SortButton(normal);
        // The button's inverse method must pair with its first-press method.
        Assert.Equal(inverse, sort.m_SortMethod_Inverse);

        sort.OnPressSort();
        int[] keys = Cards.Select(c => keyOf(c.m_PartData)).ToArray();
        Assert.Equal(4, keys.Distinct().Count());
        Assert.Equal(keys.OrderBy(k => k), keys);

        sort.OnPressSort();
        // The second press gives exactly the reverse of the first order.
        Assert.Equal(keys.Reverse(), Cards.Select(c => keyOf(c.m_PartData)));
    }

    /// <summary>
    /// Shoulder slots take shoulder weapons only, hand slots hand weapons only; the second and third
    /// chip slots need a head with that many chip slots.
    /// </summary>
    [Theory]
    [InlineData(EPartSlot.LShoulderWeapon, "Rocket", EHead.None, true)]
    [InlineData(EPartSlot.RShoulderWeapon, "MiniMissle", EHead.None, true)]
    [InlineData(EPartSlot.LShoulderWeapon, "Katana", EHead.None, false)]
    [InlineData(EPartSlot.RWeapon, "Rocket", EHead.None, false)]
    [InlineData(EPartSlot.Chip, "LeftPunch", EHead.None, true)]
    [InlineData(EPartSlot.Chip2, "LeftPunch", EHead.Medium, false)]
    [InlineData(EPartSlot.Chip2, "LeftPunch", EHead.Heavy, true)]
    [InlineData(EPartSlot.Chip3, "LeftPunch", EHead.Heavy, false)]
    [InlineData(EPartSlot.Chip3, "LeftPunch", EHead.Bumblebee, true)]
    public void EquipIntoEachSlotKind(EPartSlot slot, string partName, EHead head, bool equipped)
    {
        OpenMenu();
        // A name that parses as a weapon makes a weapon part; any other name is parsed as a chip.
        bool isWeapon = Enum.TryParse(partName, out EWeapon weapon);
        EPartSlot type = isWeapon ? EPartSlot.Weapon : EPartSlot.Chip;
        BasePartDataStruct part = Part(type, isWeapon ? (int)weapon : (int)Enum.Parse(typeof(EChip), partName));
        // Only this part is owned in its group, so it is always Cards[0].
        Owned.m_WeaponPartList.Clear();
        Owned.m_ChipPartList.Clear();
        InventoryBase.AddPart(part);
        // The head decides how many chip slots are open: Medium allows no second chip, Heavy a
        // second but not a third, Bumblebee a third.
        InventoryBase.Equip_Head(Part(EPartSlot.Head, (int)head), false);
        UIEquipPartListener display = SlotDisplay(slot);
        Open(isWeapon ? EInventoryIndex.Weapon : EInventoryIndex.Chip);

        DragCard(Cards[0], Slot(slot));

        // All equip slots are scanned, so the part must be found in the expected slot only, or in
        // none when it is refused.
        string[] slots = { "Core", "Head", "Arm", "Leg", "LWeapon", "RWeapon", "LShoulderWeapon", "RShoulderWeapon", "Chip", "Chip2", "Chip3" };
        Assert.Equal(equipped ? new[] { slot.ToString() } : new string[0],
            slots.Where(s => Equipped((EPartSlot)Enum.Parse(typeof(EPartSlot), s)) == part));
        Assert.Equal(equipped ? part.GetName() : "Drag here", display.m_TextBtm.text);
    }
}
