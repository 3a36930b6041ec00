/*
 * End-to-end tests of the arena, driven through the GameTest helpers and the EngineHost frame
 * loop. Most tests follow one path: OpenMenuWithStarterRobot equips a robot and waits out the
 * menu's first half second, EnterArena presses a fight button and waits for the Robot scene with
 * two active robots, and TapToFight starts the match. Hits are made by sending OnTriggerEnter to a
 * weapon, shot or mover with a chosen collider, as a physics contact would. The tests then check
 * HP, saved player data, scene changes and EngineHost.Errors. CPlayerData and CGameMode are
 * static, so their values carry from scene to scene, and one test restores a flag for the tests
 * after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArenaTests : GameTest
{
    /// <summary>
    /// The game started and the starter robot built: the starter core, head, arm and leg, a katana
    /// in the left hand and a ball in the right.
    /// </summary>
    void OpenMenuWithStarterRobot()
    {
        StartGame();

        InventoryPartData parts = InventoryBase.m_InventoryPartDataList;
        InventoryBase.Equip_Core(parts.m_CorePartList[0], false);
        InventoryBase.Equip_Head(parts.m_HeadPartList[0], false);
        InventoryBase.Equip_Arm(parts.m_ArmPartList[0], false);
        InventoryBase.Equip_Leg(parts.m_LegPartList[0], false);
        InventoryBase.Equip_LWeapon(parts.m_WeaponPartList[0], false);
        InventoryBase.Equip_RWeapon(parts.m_WeaponPartList[1], false);
        // Past the tutorial's first fights, where the opponent fights unarmed.
        CPlayerData.m_TutorialIndex = 11;
        // Cleared so the quick fight button is not refused. QuickFightNeedsACoreAndAFreeCrateSlot
        // shows that a full crate slot stops the fight.
        CPlayerData.m_IsCrateSlotFull = false;
        // The menu takes scene changes after its first half second.
        EngineHost.Run(0.5f);
    }

    /// <summary>
    /// Presses the fight button and steps until the arena has built both robots.
    /// </summary>
    static void EnterArena(Action pressFightButton)
    {
        pressFightButton();
        // StepUntil gets up to 5 seconds of frames to reach the Robot scene with exactly two
        // robots in CGameMode.m_ActiveRobots. A false result fails here rather than in a later
        // check.
        Assert.True(EngineHost.StepUntil(() => EngineHost.ActiveScene == "Robot" && CGameMode.m_ActiveRobots.Count == 2, 5f));
        // Errors logged while the arena loads fail the test before any fight step runs.
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>The fight button of the tournament (screen 1) or the quick fight (screen 2).</summary>
    static void EnterArena(int screenIndex)
    {
        // Screen 1 uses the tournament's GoToFightScene, and any other index uses the quick
        // fight's button. For example, EnterArena(2) presses QuickFightUI.OnPressQuickFightButton.
        EnterArena(screenIndex == 1 ? Find<Tournament_UI>().GoToFightScene : Find<QuickFightUI>().OnPressQuickFightButton);
    }

    static Weapon WeaponAt(GameObject mount)
    {
        // Takes the first Weapon found under the mount. The tests use it to read damage values and
        // to send contacts.
        return mount.GetComponentsInChildren<Weapon>()[0];
    }

    static Collider HurtBoxOf(GameObject bone)
    {
        // Asserting the HurtBox first makes a bone without one fail here, instead of showing up
        // later as a hit that changes nothing.
        Assert.NotNull(bone.GetComponent<HurtBox>());
        return bone.GetComponent<Collider>();
    }

    static BasePartDataStruct NewWeapon(EWeapon weapon)
    {
        // Only the slot and the weapon index are set; every other field keeps its default.
        return new BasePartDataStruct { m_PartType = EPartSlot.Weapon, m_WeaponIndex = weapon };
    }

    [Fact]
    public void QuickFightRunsFromTheMenuButtonToTheWinScreen()
    {
        OpenMenuWithStarterRobot();
        // The laser makes the right hand fire projectiles. The Heavy core is checked further down
        // against the chest model.
        InventoryBase.Equip_RWeapon(NewWeapon(EWeapon.Laser), false);
        InventoryBase.Equip_Core(new BasePartDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.Heavy }, false);
        // The opponent of the tutorial's fights is unarmed: every projectile here is the player's.
        CPlayerData.m_TutorialIndex = 0;
        // Both counters are read before the fight, because the win must add exactly one to each.
        int wins = CPlayerData.QuickFightWinAmount;
        int streak = CPlayerData.WinStreak;
        QuickFightUI quickFight = Find<QuickFightUI>();

        EnterArena(quickFight.OnPressQuickFightButton);

        RobotCharacter player = ArenaScene.Player, enemy = ArenaScene.Enemy;
        // The player's maximum HP comes from CPlayerData.HP. The generated enemy's maximum is the
        // total of its machine's parts, and its core is never None.
        Assert.Equal((float)CPlayerData.HP, player.m_HPMax);
        Assert.NotEqual(ECore.None, enemy.m_Machine.m_Core.m_CoreIndex);
        Assert.Equal((float)enemy.m_Machine.GetHPTotal(), enemy.m_HPMax);
        // TapToFight starts the match, and the tap-to-fight group must hide afterwards.
        TapToFight();
        Assert.False(ArenaScene.TapToFightGroup.activeSelf);

        // Melee: the katana touches the opponent's body.
        float hp = enemy.m_HP;
        // The enemy body's collider goes straight to the katana's OnTriggerEnter. Any drop in HP
        // passes here; the exact melee factor is checked in
        // MeleeDamageScalesWithWeaponSpeedAndWaitsOutTheHitCooldown.
        WeaponAt(player.m_LWeapon).Send("OnTriggerEnter", HurtBoxOf(enemy.m_BodyJoint));
        Assert.True(enemy.m_HP < hp);

        // Ranged: the laser fires pooled projectiles; one reaches the opponent's head.
        Func<Projectile> playerShot = () => ArenaScene.Pool.GetComponentsInChildren<Projectile>().FirstOrDefault(p => p.m_Owner == player);
        Assert.True(EngineHost.StepUntil(() => playerShot() != null, 2f));
        Projectile shot = playerShot();
        EngineHost.Step();
        hp = enemy.m_HP;
        shot.Send("OnTriggerEnter", HurtBoxOf(enemy.m_HeadJoint));
        // A projectile hit on the head takes exactly the laser's m_MinDamage, with no speed factor
        // of the kind melee hits get.
        Assert.Equal(hp - WeaponAt(player.m_RWeapon).m_MinDamage, enemy.m_HP);
        // The spent shot is deactivated. The next shot the player fires is the same object, so the
        // pool reuses it instead of making a new one.
        Assert.False(shot.gameObject.activeSelf);
        Assert.True(EngineHost.StepUntil(() => playerShot() != null, 2f));
        Assert.Same(shot, playerShot());

        // Each body shows its core's chest model.
        Func<RobotCharacter, Mesh> chest = robot => robot.m_Mesh.GetComponentsInChildren<RobotPartRig>().Single(rig => rig.m_PartType == "Chest").m_MeshFilter.mesh;
        // Resources.Load caches each path, so Assert.Same compares against the very object held in
        // the Chest field of Heavy_SO. The enemy's asset name is its core index followed by _SO.
        Assert.Same((Resources.Load("Heavy_SO") as PartModel_ScriptableObject).Chest, chest(player));
        Assert.Same((Resources.Load(enemy.m_Machine.m_Core.m_CoreIndex + "_SO") as PartModel_ScriptableObject).Chest, chest(enemy));

        KnockOut(enemy);
        // The knockout disables the enemy's CharacterController at once. About 4.5 seconds later
        // its mesh is hidden and the win is recorded.
        Assert.False(enemy.m_Mesh.GetComponent<CharacterController>().enabled);
        EngineHost.Run(4.5f);

        Assert.False(enemy.m_Mesh.activeSelf);
        Assert.Equal(wins + 1, CPlayerData.QuickFightWinAmount);
        Assert.Equal(streak + 1, CPlayerData.WinStreak);
        Assert.True(ArenaScene.WinScreen.m_ScreenGroup.activeSelf);
        Assert.Equal("Robot", EngineHost.ActiveScene);
        // Only analytics events whose names start with Match are compared, in order: the start
        // first, then the win.
        Assert.Equal(new[] { "Match Started", "Match Win" }, UnityEngine.Analytics.Analytics.Sent.Select(e => e.name).Where(n => n.StartsWith("Match")));

        // The win screen's button goes back to the menu.
        ArenaScene.MenuButton.OpenLevelName();
        Assert.True(EngineHost.StepUntil(() => EngineHost.ActiveScene == "Start", 2f));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Each row has exactly one cause for refusal: no core with a free slot, or a core with full
    /// slots. In both cases the menu stays in Start.
    /// </summary>
    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void QuickFightNeedsACoreAndAFreeCrateSlot(bool coreEquipped, bool crateSlotsFull)
    {
        OpenMenuWithStarterRobot();
        if (!coreEquipped)
        {
            // Equipping null empties the core slot.
            InventoryBase.Equip_Core(null, false);
        }
        CPlayerData.m_IsCrateSlotFull = crateSlotsFull;
        GameObject noCoreNotice = Find<NoCoreScreen>().m_ScreenGroup;
        QuickFightUI quickFight = Find<QuickFightUI>();

        quickFight.OnPressQuickFightButton();
        // Two seconds of frames pass, so a scene change would have shown by the checks below.
        EngineHost.Run(2f);

        Assert.Equal(!coreEquipped, noCoreNotice.activeSelf);
        Assert.Equal(crateSlotsFull, quickFight.m_NoCrateSlotScreen.activeSelf);
        Assert.Equal("Start", EngineHost.ActiveScene);
        // The flag is static player data, so it is cleared for the tests that follow.
        CPlayerData.m_IsCrateSlotFull = false;
    }

    [Fact]
    public void TournamentFightsTheLadderOpponentOfTheWinCount()
    {
        OpenMenuWithStarterRobot();
        // Seven wins make the eighth ladder entry the opponent,
        // InventoryBase.m_CustomMachineData[7]. Opening the screen puts the ladder's slider at x =
        // -1400.
        CPlayerData.TournamentWinAmount = 7;
        Tournament_UI ladder = Find<Tournament_UI>();

        ladder.OpenScreen();
        Assert.Equal(-1400f, ladder.m_SliderGrp.transform.localPosition.x);
        EnterArena(ladder.GoToFightScene);

        CustomMachineData opponent = InventoryBase.m_CustomMachineData[7];
        // The enemy's top name, core and left weapon must all come from that ladder entry.
        Assert.Equal(opponent.m_Name, ArenaScene.Enemy.m_NameTextTop.text);
        Assert.Equal(opponent.core, ArenaScene.Enemy.m_Machine.m_Core.m_CoreIndex);
        Assert.Equal(opponent.LWeapon, ArenaScene.Enemy.m_Machine.m_LWeapon.m_WeaponIndex);
        TapToFight();
        KnockOut(ArenaScene.Enemy);

        // Back in the menu about four seconds later, the saved win count has grown by one.
        Assert.True(EngineHost.StepUntil(() => EngineHost.ActiveScene == "Start", 5f));
        EngineHost.Run(0.5f);
        Assert.Equal(8, CPlayerData.TournamentWinAmount);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Reward i unlocks at 5, 10, 20 and 30 wins for rewards 0 to 3. Each reward has one row a win
    /// short of its threshold and one row exactly at it.
    /// </summary>
    [Theory]
    [InlineData(4, 0, false)]
    [InlineData(5, 0, true)]
    [InlineData(9, 1, false)]
    [InlineData(10, 1, true)]
    [InlineData(19, 2, false)]
    [InlineData(20, 2, true)]
    [InlineData(29, 3, false)]
    [InlineData(30, 3, true)]
    public void TournamentRewardIsClaimedOnceFromItsWinCount(int wins, int reward, bool claimable)
    {
        StartGame();
        CPlayerData.TournamentWinAmount = wins;
        // One hundred false flags mean no reward has been claimed before.
        CPlayerData.TournamentRewardClaimed = new List<bool>(new bool[100]);
        List<CEventUI_OpenWeaponGainedUI> crates = new List<CEventUI_OpenWeaponGainedUI>();
        // The crates that get opened are counted through the CEventUI_OpenWeaponGainedUI event.
        CEventManager.AddListener<CEventUI_OpenWeaponGainedUI>(evt => crates.Add(evt));
        Tournament_UI ladder = Find<Tournament_UI>();
        List<Image> rewardImages = ladder.m_RewardImageList;

        // Claiming twice must open at most one crate, because the second call finds the reward
        // already claimed.
        ladder.ClaimReward(reward);
        ladder.ClaimReward(reward);
        EngineHost.Step();

        Assert.Equal(claimable ? 1 : 0, crates.Count);
        Assert.Equal(claimable, CPlayerData.TournamentRewardClaimed[reward]);
        if (claimable)
        {
            // A tournament crate holds 20 gems and nine parts, and the claimed reward's image
            // turns gray.
            Assert.Equal(ECrateType.Tournament, crates[0].m_CrateType);
            Assert.Equal(20, crates[0].m_GemAmountGained);
            Assert.Equal(9, crates[0].m_PartGainList.Count);
            Assert.Equal(Color.gray, rewardImages[reward].color);
        }
    }

    [Fact]
    public void BoostButtonsPushTheRobotAndEmptyTheBoosterUntilItRefills()
    {
        OpenMenuWithStarterRobot();
        EnterArena(2);
        TapToFight();
        RobotCharacter player = ArenaScene.Player;
        Transform body = player.m_Movement.transform;

        // The opponent's first move, within a second, is a boost by the same buttons.
        ParticleSystem enemyBoostFX = ArenaScene.Enemy.m_Movement.m_BoostFX;
        Assert.True(EngineHost.StepUntil(() => enemyBoostFX.PlayCount > 0, 1f));
        // The enemy's boost spends its whole booster, so it reads zero or less.
        Assert.True(ArenaScene.Enemy.m_Booster <= 0f);

        float y = body.position.y;
        // A boost upward must lift the body by more than 0.3 in 0.1 seconds, empty the booster and
        // turn the boost button gray.
        player.OnPressBoostUpButton();
        EngineHost.Run(0.1f);
        Assert.True(body.position.y > y + 0.3f);
        Assert.Equal(0f, player.m_Booster);
        Assert.Equal(Color.gray, ArenaScene.BoostButton.color);

        // An empty booster refuses the next press.
        float x = body.position.x;
        float booster = player.m_Booster;
        player.OnPressBoostLeftButton();
        // The refused press leaves the booster at the same value.
        Assert.Equal(booster, player.m_Booster);

        // Once the booster is full again, the button turns white on the next frame.
        Assert.True(EngineHost.StepUntil(() => player.m_Booster >= player.m_BoosterMax, 3f));
        EngineHost.Step();
        Assert.Equal(Color.white, ArenaScene.BoostButton.color);

        // Facing right, the left button pushes the robot back against its walk.
        x = body.position.x;
        player.OnPressBoostLeftButton();
        EngineHost.Run(0.2f);
        // Pushed back means moved more than 0.5 to the left within 0.2 seconds.
        Assert.True(body.position.x < x - 0.5f);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BoosterRefillsAfterAWaitAtARateSetByTheEnergy()
    {
        OpenMenuWithStarterRobot();
        EnterArena(2);
        TapToFight();
        RobotCharacter player = ArenaScene.Player;
        float rate = player.m_BoosterRefillRate;
        // The refill rate is Energy / EnergyMax + 0.2. For example, Energy 50 of 100 gives 0.7.
        Assert.Equal((float)CPlayerData.Energy / CPlayerData.EnergyMax + 0.2f, rate);
        // The wait before refilling is 1.2 - rate, clamped to 0.1 to 1.2. A rate of 0.7 waits 0.5
        // seconds, and any rate of 1.1 or more waits 0.1.
        float wait = Mathf.Clamp(1.2f - rate, 0.1f, 1.2f);
        // This is one frame's refill at the 60 frames a second these tests step. A rate of 0.7
        // gives 0.7 × 250 / 60 ≈ 2.92.
        float perFrame = rate * 250f / 60f;

        // A boost takes 100, so a full booster drops to 0, stays there for the wait, then climbs
        // rate x 250 a second.
        player.OnPressBoostUpButton();
        // Just before the wait ends the booster is still 0.
        EngineHost.Run(wait - 0.05f);
        Assert.Equal(0f, player.m_Booster);
        EngineHost.Run(0.25f);
        // By now the refill has run for about 0.2 seconds. A rate of 0.7 gives 0.7 × 250 × 0.2 =
        // 35, give or take three frames' refill for step timing.
        Assert.InRange(player.m_Booster, rate * 250f * 0.2f - perFrame * 3, rate * 250f * 0.2f + perFrame * 3);
        Assert.Equal(Color.gray, ArenaScene.BoostButton.color);
        // A full climb from 0 to 100 takes 100 / (rate × 250) seconds, about 0.57 for a rate of
        // 0.7. Part of that has already passed, so the booster must end capped at m_BoosterMax.
        EngineHost.Run(100f / (rate * 250f));
        Assert.Equal(player.m_BoosterMax, player.m_Booster);
        Assert.Equal(Color.white, ArenaScene.BoostButton.color);
    }

    [Fact]
    public void ARobotThatHasLandedStartsItsNextFallFromRest()
    {
        OpenMenuWithStarterRobot();
        EnterArena(2);
        TapToFight();
        Transform body = ArenaScene.Player.m_Movement.transform;

        // Raised two units, the body has a second to land. Its height must then stay the same for
        // another 0.1 seconds.
        body.position += new Vector3(0f, 2f, 0f);
        EngineHost.Run(1f);
        float y = body.position.y;
        EngineHost.Run(0.1f);
        Assert.Equal(y, body.position.y);

        // Off the floor's side edge it falls again.
        body.position = new Vector3(body.position.x, y, 6f);
        EngineHost.Run(0.1f);
        // Moved to z = 6, off the side of the floor, it falls again. A fall that starts from rest
        // drops between 0.01 and 0.1 in 0.1 seconds, and speed kept from the first fall would
        // carry it further.
        Assert.InRange(y - body.position.y, 0.01f, 0.1f);
    }

    [Fact]
    public void ADoubleTapDashesWhenItsSecondTapComesWithinItsWindowFromTheFirst()
    {
        OpenMenuWithStarterRobot();
        EnterArena(2);
        Transform mover = Find<PlayerInput>().transform;
        // The taps land at three quarters of the screen's width, on its right half, and each dash
        // is expected to go to the right.
        Input.mousePosition = new Vector3(Screen.width * 0.75f, 100f, 0f);
        // A tap is a press in one frame and a release in the next.
        Action tap = () =>
        {
            Input.MouseDown.Add(0);
            EngineHost.Step();
            Input.MouseUp.Add(0);
            EngineHost.Step();
        };

        // After a dash whose taps came half a second apart, the next two taps 0.4 s apart dash too.
        foreach (float wait in new[] { 0.5f, 0.4f })
        {
            float x = mover.position.x;
            tap();
            EngineHost.Run(wait);
            tap();
            EngineHost.Run(0.3f);
            // Each dash must carry the mover more than one unit to the right within 0.3 seconds of
            // its second tap.
            Assert.True(mover.position.x > x + 1f);
        }
    }

    [Fact]
    public void SawBladesCloseInAfterTheirStartTimeAndCutTheRobotsNearThem()
    {
        bool activated = false;
        // The listener is added before the game starts, so the activation is caught whenever it
        // fires.
        CEventManager.AddListener<CEventPlayer_SawbladeActivated>(evt => activated = true);
        OpenMenuWithStarterRobot();
        EnterArena(2);
        TapToFight();
        TimeUpSawBlade blade = ArenaScene.SawBladeLeft;
        RobotCharacter player = ArenaScene.Player, enemy = ArenaScene.Enemy;
        float startX = blade.transform.position.x;
        GameObject leftWall = blade.m_Wall, rightWall = ArenaScene.SawBladeRight.m_Wall;

        // A robot that meets a wall turns back (the left wall to 90 degrees, the right to 270) where
        // it stands, its sideways drift cleared.
        Transform movement = player.m_Movement.transform;
        // The 0.3 in z is the sideways drift that the wall contact must reset, while x stays at 5.
        movement.position = new Vector3(5f, 1f, 0.3f);
        player.m_Movement.Send("OnTriggerEnter", rightWall.GetComponent<Collider>());
        Assert.Equal(270f, movement.rotation.eulerAngles.y, 2);
        Assert.Equal(5f, movement.position.x, 3);
        Assert.Equal(0f, movement.position.z, 3);
        movement.position = new Vector3(-5.1f, 1f, 0f);
        player.m_Movement.Send("OnTriggerEnter", leftWall.GetComponent<Collider>());
        Assert.Equal(90f, movement.rotation.eulerAngles.y, 2);
        Assert.Equal(-5.1f, movement.position.x, 3);

        // Until half a second before its start time the blade has not moved. Within the next
        // second the activation event fires and the blade is at least 0.5 right of its start.
        EngineHost.Run(blade.m_SawBladeStartTime - 0.5f);
        Assert.Equal(startX, blade.transform.position.x);
        Assert.True(EngineHost.StepUntil(() => activated, 1f));
        Assert.True(blade.transform.position.x >= startX + 0.5f);

        // For a second the player stands by the left blade and the opponent in the middle.
        float playerHP = player.m_HP, enemyHP = enemy.m_HP;
        int frames = 0;
        for (; frames < 60; frames++)
        {
            // On each of the 60 frames the player is put one unit right of the left blade and the
            // enemy at the centre.
            player.m_Movement.transform.position = new Vector3(blade.transform.position.x + 1f, 1f, 0f);
            enemy.m_Movement.transform.position = new Vector3(0f, 1f, 0f);
            EngineHost.Step();
        }

        // Only the player is cut, losing 0.5% of its maximum HP a frame. For example, m_HPMax 1000
        // over 60 frames loses 1000 × 0.005 × 60 = 300.
        Assert.Equal(playerHP - frames * player.m_HPMax * 0.005f, player.m_HP, 2);
        Assert.Equal(enemyHP, enemy.m_HP);
        Assert.InRange(blade.transform.position.x, startX + 1.4f, startX + 1.6f);

        // Once the blades have come two units, each wall moves in with its blade.
        Assert.True(EngineHost.StepUntil(() =>
        {
            // Both robots are held at the centre, away from the blades, while the test waits for
            // the left wall to take the blade as its parent.
            player.m_Movement.transform.position = enemy.m_Movement.transform.position = new Vector3(0f, 1f, 0f);
            return leftWall.transform.parent == blade.transform;
        }, 2f));
        Assert.Same(ArenaScene.SawBladeRight.transform, rightWall.transform.parent);
        float leftX = leftWall.transform.position.x, rightX = rightWall.transform.position.x, bladeX = blade.transform.position.x;
        EngineHost.Run(0.1f);
        // Once the wall has the blade as its parent, it moves exactly as far as its blade in 0.1
        // seconds. The left wall moves right and the right wall moves left.
        Assert.Equal(blade.transform.position.x - bladeX, leftWall.transform.position.x - leftX, 3);
        Assert.True(leftWall.transform.position.x > leftX && rightWall.transform.position.x < rightX);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// The menu's robot: its chest rig, the light bound to its core, its weapons.
    /// </summary>
    static RobotPartRig MenuRobot(out GameObject coreLight, out BuildRobotDisplayMesh weapons)
    {
        // Single requires exactly one object bound to the core.
        coreLight = Scenes.MenuRobot.GetComponent<RobotRigSetup>().m_ObjectsBindedWithCore.Single();
        weapons = Scenes.MenuRobot.GetComponent<BuildRobotDisplayMesh>();
        return Scenes.MenuRobot.GetComponentsInChildren<RobotPartRig>().Single(rig => rig.m_PartType == "Chest");
    }

    [Fact]
    public void EquippedPartsAreShownOnTheMenuRobot()
    {
        OpenMenuWithStarterRobot();
        RobotPartRig chestRig = MenuRobot(out GameObject coreLight, out BuildRobotDisplayMesh weapons);

        InventoryBase.Equip_Core(new BasePartDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.Heavy }, false);
        InventoryBase.Equip_LWeapon(NewWeapon(EWeapon.Axe), false);
        EngineHost.Step();

        // The chest mesh and material must be the very objects in Heavy_SO, which Resources caches
        // by path. The core light shows, and the axe's model appears as Axe(Clone) under the left
        // weapon mount.
        PartModel_ScriptableObject heavy = Resources.Load("Heavy_SO") as PartModel_ScriptableObject;
        Assert.Same(heavy.Chest, chestRig.m_MeshFilter.mesh);
        Assert.Same(heavy.Material, chestRig.m_MeshRenderer.material);
        Assert.True(coreLight.activeSelf);
        Assert.Equal("Axe(Clone)", weapons.m_LWeapon.GetComponentsInChildren<MeshFilter>().Single().name);

        InventoryBase.Equip_Core(null, false);
        InventoryBase.Equip_LWeapon(null, false);
        EngineHost.Step();

        // Clearing the core and the left weapon empties the chest mesh, hides the core light and
        // removes the axe model.
        Assert.Null(chestRig.m_MeshFilter.mesh);
        Assert.False(coreLight.activeSelf);
        Assert.Empty(weapons.m_LWeapon.GetComponentsInChildren<MeshFilter>());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheMenuRobotShowsTheSavedCoreAfterARestart()
    {
        StartGame();
        InventoryBase.Equip_Core(new BasePartDataStruct { m_PartType = EPartSlot.Core, m_CoreIndex = ECore.Heavy }, false);
        // The equipped Heavy core has to survive QuitGame and a fresh StartGame. The menu robot is
        // read after 0.2 seconds of the new start.
        PastTheTutorial();
        QuitGame();

        StartGame();
        EngineHost.Run(0.2f);
        RobotPartRig chestRig = MenuRobot(out _, out _);

        Assert.Same((Resources.Load("Heavy_SO") as PartModel_ScriptableObject).Chest, chestRig.m_MeshFilter.mesh);
    }

    [Fact]
    public void TheENShieldStopsAnOpponentsMissileAndHidesWhenSpent()
    {
        OpenMenuWithStarterRobot();
        InventoryBase.Equip_LWeapon(NewWeapon(EWeapon.ENShield), false);
        // The sixth tournament opponent carries a mini missile launcher.
        CPlayerData.TournamentWinAmount = 5;
        EnterArena(1);
        TapToFight();
        RobotCharacter player = ArenaScene.Player;
        // Shots are matched by owner, so only the enemy's count here.
        Func<Projectile> missile = () => ArenaScene.Pool.GetComponentsInChildren<Projectile>().FirstOrDefault(p => p.m_Owner == ArenaScene.Enemy);
        Assert.True(EngineHost.StepUntil(() => missile() != null, 2f));
        Projectile shot = missile();
        Weapon shield = WeaponAt(player.m_LWeapon);
        // The shield's m_MinDamage holds its durability, and a blocked missile subtracts its
        // GetDamage from it.
        float durability = shield.m_MinDamage, hp = player.m_HP;
        EngineHost.Step();

        // The missile's collider is found under its child mesh, and the shield receives that
        // collider as the contact.
        shield.Send("OnTriggerEnter", shot.m_ChildMesh.GetComponentsInChildren<Collider>()[0]);

        // The blocked missile is deactivated and the player's HP is unchanged.
        Assert.False(shot.gameObject.activeSelf);
        Assert.Equal(durability - shot.GetDamage(), shield.m_MinDamage);
        Assert.Equal(hp, player.m_HP);
        // One missile spends the shield: its energy field hides.
        Assert.False(shield.transform.GetChild(0).GetChild(1).gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AShotThatHitsNothingLeavesWithItsMeshAndIsFiredAgainWithOne()
    {
        OpenMenuWithStarterRobot();
        InventoryBase.Equip_RWeapon(NewWeapon(EWeapon.Laser), false);
        EnterArena(2);
        TapToFight();
        Func<Projectile> laser = () => ArenaScene.Pool.GetComponentsInChildren<Projectile>().FirstOrDefault(p => p.m_Owner == ArenaScene.Player);
        Assert.True(EngineHost.StepUntil(() => laser() != null, 2f));
        Projectile shot = laser();

        // A laser shot that hits nothing deactivates by itself within 3 seconds and is fired again
        // within 3 more. Once reused, it must hold exactly one ProjectileDataHolder, not one more
        // per firing.
        Assert.True(EngineHost.StepUntil(() => !shot.gameObject.activeSelf, 3f));
        Assert.True(EngineHost.StepUntil(() => shot.gameObject.activeSelf, 3f));
        Assert.Single(shot.GetComponentsInChildren<ProjectileDataHolder>());
    }

    /// <summary>
    /// Each row moves the player a set distance in the frame before the hit and expects that share
    /// of m_MinDamage. A still katana does 0.25 of it, a still axe 0.625, a katana moved 0.1 does
    /// 0.7111, and an axe moved 1 does 1.5.
    /// </summary>
    [Theory]
    [InlineData(EWeapon.Katana, 0f, 0.25f)]
    [InlineData(EWeapon.Axe, 0f, 0.625f)]
    [InlineData(EWeapon.Katana, 0.1f, 0.7111f)]
    [InlineData(EWeapon.Axe, 1f, 1.5f)]
    public void MeleeDamageScalesWithWeaponSpeedAndWaitsOutTheHitCooldown(EWeapon weaponIndex, float movedInAFrame, float damageFactor)
    {
        OpenMenuWithStarterRobot();
        InventoryBase.Equip_RWeapon(NewWeapon(weaponIndex), false);
        EnterArena(2);
        RobotCharacter player = ArenaScene.Player, enemy = ArenaScene.Enemy;
        // Zero move speed keeps the robot's own walking out of the measured frame, so only the
        // test's shift counts.
        player.m_Movement.m_MoveSpeed = 0f;
        TapToFight();
        EngineHost.Step();
        Weapon weapon = WeaponAt(player.m_RWeapon);
        // The mounted weapon's damage must equal the InventoryBase.m_Data entry at its weapon
        // index.
        Assert.Equal(InventoryBase.m_Data[(int)weaponIndex].m_MinDamage, weapon.m_MinDamage);
        Collider enemyBody = HurtBoxOf(enemy.m_BodyJoint);

        player.m_Movement.transform.position += new Vector3(movedInAFrame, 0f, 0f);
        EngineHost.Step();
        float hp = enemy.m_HP;
        weapon.Send("OnTriggerEnter", enemyBody);
        // For example, m_MinDamage 40 on a still katana takes 40 × 0.25 = 10 HP.
        Assert.Equal(hp - weapon.m_MinDamage * damageFactor, enemy.m_HP, 2);

        // Another contact counts only after weight / 20 seconds.
        hp = enemy.m_HP;
        // The cooldown is weight / 20 seconds, so a weight of 10 gives 0.5 seconds. A contact 0.1
        // seconds before the cooldown ends does nothing, and one 0.05 seconds after it counts.
        EngineHost.Run(weapon.m_Weight / 20f - 0.1f);
        weapon.Send("OnTriggerEnter", enemyBody);
        Assert.Equal(hp, enemy.m_HP);
        EngineHost.Run(0.15f);
        weapon.Send("OnTriggerEnter", enemyBody);
        Assert.True(enemy.m_HP < hp);
    }

    /// <summary>
    /// A win streak of 0 at rank 1 gives level-0 heads and only the first core. A streak of 9 gives
    /// levels 3 to 8. Rank 2 with a streak of 3 reaches Bumblebee.
    /// </summary>
    [Theory]
    [InlineData(0, 1, ECore.Light, 0, 0)]
    [InlineData(9, 1, ECore.Light, 3, 8)]
    [InlineData(3, 2, ECore.Bumblebee, 1, 2)]
    public void GeneratedOpponentFollowsWinStreakAndRank(int winStreak, int rank, ECore strongestCore, int minLevel, int maxLevel)
    {
        // A fixed seed makes the 300 draws the same on every run.
        UnityEngine.Random.InitState(5);
        HashSet<ECore> cores = new HashSet<ECore>();

        for (int i = 0; i < 300; i++)
        {
            MachineStruct machine = new MachineStruct();
            CPartGenerator.CreateMachine(ref machine, winStreak, rank);

            cores.Add(machine.m_Core.m_CoreIndex);
            Assert.InRange(machine.m_Head.m_Level, minLevel, maxLevel);
            // The chip index stays within 0 to 2 below rank 2, and within 0 to 3 from rank 2 up.
            Assert.InRange((int)machine.m_Chip.m_ChipIndex, 0, rank >= 2 ? 3 : 2);
            // A second or third chip exists exactly when the head has that many chip slots.
            Assert.Equal(machine.m_Head.GetChipSlotAmount() >= 2, machine.m_Chip2 != null);
            Assert.Equal(machine.m_Head.GetChipSlotAmount() >= 3, machine.m_Chip3 != null);
            Assert.NotNull(machine.m_LWeapon);
            Assert.NotNull(machine.m_RWeapon);
        }

        // The cores drawn, sorted, must be exactly the ECore values from 1 to strongestCore, each
        // seen at least once in 300 draws.
        Assert.Equal(Enumerable.Range(1, (int)strongestCore).Select(i => (ECore)i), cores.OrderBy(c => c));
    }

    /// <summary>
    /// The fight starts at 3 tournament wins, a streak of 2 and 1 quick-fight win. Any tournament
    /// result returns to Start, and only a win adds a tournament win. A quick-fight win raises the
    /// streak and the win count and stays in Robot. A quick-fight loss resets the streak to 0 and
    /// returns to Start.
    /// </summary>
    [Theory]
    [InlineData(1, true, 4, 2, 1, "Start")]
    [InlineData(1, false, 3, 2, 1, "Start")]
    [InlineData(2, true, 3, 3, 2, "Robot")]
    [InlineData(2, false, 3, 0, 1, "Start")]
    public void MatchResultIsRecordedForItsGameMode(int screenIndex, bool playerWins, int tournamentWins, int winStreak, int quickFightWins, string sceneAfter)
    {
        OpenMenuWithStarterRobot();
        CPlayerData.TournamentWinAmount = 3;
        CPlayerData.WinStreak = 2;
        CPlayerData.SetQuickFightWinAmount(1);
        // As an earlier fight against another player's robot leaves it.
        CGameMode.m_IsChallengingRealPlayer = true;
        EnterArena(screenIndex);
        int menuLoads = 0;
        // The listener is added after entering the arena, so only loads after the match are
        // counted.
        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(evt => menuLoads++);
        TapToFight();

        KnockOut(playerWins ? ArenaScene.Enemy : ArenaScene.Player);
        // Five seconds cover the delay after the knockout, before any return to the menu.
        EngineHost.Run(5f);

        // A return to the menu reloads the save that the arena wrote.
        Assert.Equal(sceneAfter, EngineHost.ActiveScene);
        Assert.Equal(sceneAfter == "Start" ? 1 : 0, menuLoads);
        Assert.Equal(tournamentWins, CPlayerData.TournamentWinAmount);
        Assert.Equal(winStreak, CPlayerData.WinStreak);
        Assert.Equal(quickFightWins, CPlayerData.QuickFightWinAmount);
        // A generated opponent is nobody's robot: no defence is credited for it.
        Assert.False(CGameMode.m_IsChallengingRealPlayer);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void QuickFightsLostToAnotherPlayersRobotPayItsOwnerAHundredCoinsPerDefenceAtTheirNextStart()
    {
        // Another player's robot, published as that player's game saves.
        UseDevice("rival");
        OpenMenuWithStarterRobot();
        CPlayerData.RobotName = "Crusher";
        // The rival's HP and left-weapon damage total are kept, to compare with the opponent met
        // later.
        int rivalHP = CPlayerData.HP;
        float rivalAtk = CPlayerData.LWeapon.GetMinDamageTotal();
        QuitGame();

        UseDevice("player");
        OpenMenuWithStarterRobot();
        // Two quick fights lost to the rival's robot count as two defences.
        for (int fight = 0; fight < 2; fight++)
        {
            // A streak of one or more always meets another player's robot when the round has one.
            CPlayerData.WinStreak = 1;
            EnterArena(2);

            RobotCharacter enemy = ArenaScene.Enemy;
            Assert.Equal("Crusher", enemy.m_NameText.text);
            Assert.Equal((float)rivalHP, enemy.m_HPMax);
            Assert.Equal(rivalAtk, WeaponAt(enemy.m_LWeapon).m_MinDamage);
            TapToFight();
            // The player is knocked out, so the rival's robot wins this fight.
            KnockOut(ArenaScene.Player);
            // Up to 6 seconds for the return to Start and for all data loading to finish, so this
            // result is recorded before the next fight.
            Assert.True(EngineHost.StepUntil(() => EngineHost.ActiveScene == "Start" && PlayFabLogin.m_FinishedAllDataLoading, 6f));
            EngineHost.Run(0.5f);
        }
        QuitGame();

        UseDevice("rival");
        StartGame();
        int coins = CPlayerData.CoinAmount;
        DefendedCountScreen screen = UnityEngine.Object.FindObjectOfType<DefendedCountScreen>();
        EngineHost.Step();
        Assert.True(screen.m_ScreenGroup.activeSelf);
        // Two defences at 100 coins each show as 2 and +200.
        Assert.Equal(new[] { "2", "+200" }, new[] { screen.m_WinCountText.text, screen.m_CoinRewardText.text });
        screen.CollectReward();
        EngineHost.Step();
        Assert.False(screen.m_ScreenGroup.activeSelf);
        // Collecting hides the screen and adds exactly the 200 coins.
        Assert.Equal(coins + 200, CPlayerData.CoinAmount);
        QuitGame();

        // The count was cleared on the backend: the next start shows no screen.
        StartGame();
        EngineHost.Run(0.5f);
        // The next start shows no screen and pays nothing more.
        Assert.False(UnityEngine.Object.FindObjectOfType<DefendedCountScreen>().m_ScreenGroup.activeSelf);
        Assert.Equal(coins + 200, CPlayerData.CoinAmount);
        Assert.Empty(EngineHost.Errors);
    }
}
