/*
 * Drives the main-menu scene end to end under xUnit. Each test loads the Start scene through
 * StartMenu, finds UI components with Find and calls their button handlers directly. It advances
 * simulated time with EngineHost.Step and Run, then checks player data, which objects are active,
 * and recorded side effects such as opened addresses, analytics, the log and quit requests.
 * Restart chains QuitGame, CreateDefaultData and StartMenu, so any state that survives it must
 * have come from the save written on quit. Shown turns the tutorial's active prompts into step
 * indices, and most tutorial checks compare that list to one step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The menu scene, started as the player starts the game: the save is loaded or created, then
    /// the online loading runs (when the backend is there).
    /// </summary>
    void StartMenu()
    {
        bool gameDataLoaded = false;
        // The listener is registered before the scene loads, so a finish event raised while
        // loading is still caught.
        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(evt => gameDataLoaded = true);
        Scenes.Register();
        EngineHost.LoadScene("Start");
        // The save must finish loading within 30 seconds of simulated time or the test fails. The
        // online wait below is not asserted, so it simply gives up after 5 seconds when the
        // backend is absent.
        Assert.True(EngineHost.StepUntil(() => gameDataLoaded, 30f));
        EngineHost.StepUntil(() => PlayFabLogin.m_FinishedAllDataLoading, 5f);
    }

    /// <summary>The player quits (the game saves) and starts the game again: a fresh process loads the save.</summary>
    void Restart()
    {
        QuitGame();
        // Resets the in-memory player data to defaults, so whatever the restarted scene shows can
        // only come from what QuitGame saved.
        CPlayerData.CreateDefaultData();
        StartMenu();
    }

    /// <summary>The steps whose prompt the tutorial shows.</summary>
    static int[] Shown(TutorialManager tutorial)
    {
        // Returns the indices whose prompt is active in the hierarchy, so a prompt under an
        // inactive parent counts as hidden. The array is empty while no prompt shows, as during
        // crate opening.
        return Enumerable.Range(0, tutorial.m_ScreenGroup.Count).Where(i => tutorial.m_ScreenGroup[i].activeInHierarchy).ToArray();
    }

    void NameThePlayer(string name)
    {
        TypeOnKeyboard(Find<PlayerRenameUI>().OnEditNameButtonPress, name);
        Find<StartPlayerNameScreen>().CloseScreen();
        // Half a second lets the name screen close and step 0 of the tutorial appear.
        EngineHost.Run(0.5f);
    }

    /// <summary>The player presses a button that opens the keyboard, types and presses done (null: cancels).</summary>
    static void TypeOnKeyboard(Action pressButton, string text)
    {
        pressButton();
        // One step passes between the press and the typing, so the keyboard the button opened is
        // in place before Submit or Cancel.
        EngineHost.Step();
        if (text == null) TouchScreenKeyboard.Cancel();
        else TouchScreenKeyboard.Submit(text);
        EngineHost.Run(0.1f);
    }

    [Fact]
    public void NewPlayerTypesANameAndClosingTheNameScreenStartsTheTutorial()
    {
        StartMenu();
        StartPlayerNameScreen nameScreen = Find<StartPlayerNameScreen>();
        PlayerRenameUI rename = Find<PlayerRenameUI>();
        TutorialManager tutorial = Find<TutorialManager>();
        // For a new player the name screen opens by itself.
        Assert.True(nameScreen.m_ScreenGroup.activeSelf);

        TypeOnKeyboard(rename.OnEditNameButtonPress, "Alice");
        nameScreen.CloseScreen();
        EngineHost.Run(0.2f);

        Assert.Equal("Alice", CPlayerData.PlayerName);
        Assert.Equal("Alice", rename.m_NameText.text);
        Assert.False(nameScreen.m_ScreenGroup.activeSelf);
        // A valid name plus closing the screen shows only tutorial step 0.
        Assert.Equal(new[] { 0 }, Shown(tutorial));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TutorialAdvancesOnItsButtonsAndEventsAcrossRestartsUntilFinished()
    {
        StartMenu();
        NameThePlayer("Alice");
        TutorialManager tutorial = Find<TutorialManager>();
        Assert.Equal(new[] { 0 }, Shown(tutorial));
        // The shop button stays hidden until the inventory part of the tutorial is done; it
        // appears at step 6 below.
        Assert.False(tutorial.m_ShopButton.activeSelf);

        tutorial.GoToInventoryScreen();
        Assert.Equal(new[] { 1 }, Shown(tutorial));
        Assert.True(tutorial.m_CoreButton.enabled);
        // At step 1 only the core button is enabled, so the player can go nowhere else.
        Assert.False(tutorial.m_HeadButton.enabled);
        // The core button opens the core page.
        InventoryMainUI inventory = Find<InventoryMainUI>();
        tutorial.GoToCoreScreen();
        // Both the tutorial callback and the page switch are called, because the core button does
        // both.
        inventory.GoToInventoryGroup((int)EInventoryIndex.Core);
        Assert.Equal(new[] { 2 }, Shown(tutorial));

        // On each part's page, its first card dragged onto its slot.
        Action<EInventoryIndex, EPartSlot, int> drop = (page, slot, step) =>
        {
            inventory.GoToInventoryGroup((int)page);
            EngineHost.Step();
            // Drags the page's first card onto the slot; 2.1 seconds lets the tutorial react.
            // Core, Head and Leg all leave the tutorial at step 3, and then Arm, Weapon (left
            // weapon slot) and Chip each move it on by one, to 4, 5 and 6.
            InventoryScreen.DragCard(InventoryScreen.Cards(inventory)[0], InventoryScreen.Slot(inventory, slot));
            EngineHost.Run(2.1f);
            Assert.Equal(new[] { step }, Shown(tutorial));
        };
        drop(EInventoryIndex.Core, EPartSlot.Core, 3);
        drop(EInventoryIndex.Head, EPartSlot.Head, 3);
        drop(EInventoryIndex.Leg, EPartSlot.Leg, 3);
        drop(EInventoryIndex.Arm, EPartSlot.Arm, 4);
        drop(EInventoryIndex.Weapon, EPartSlot.LWeapon, 5);
        drop(EInventoryIndex.Chip, EPartSlot.Chip, 6);
        // After the chip is equipped, the inventory goes back to its main page on its own.
        Assert.Equal(EInventoryIndex.Main, inventory.m_CurrentInventoryGroupIndex);
        Assert.True(tutorial.m_ShopButton.activeSelf);
        tutorial.ExitInventoryScreen();
        // Leaving the inventory saves step 7. TutorialResumesAtItsSavedStep checks that a save at
        // 7 shows prompt 7.
        Assert.Equal(7, CPlayerData.m_TutorialIndex);

        // Three quick-fight wins in the arena, then back to the menu: the crate they earn is step 8.
        CPlayerData.SetQuickFightWinAmount(3);
        // The win count is set directly rather than by fighting. After the restart, step 8 (the
        // crate) shows once 0.2 seconds have passed.
        Restart();
        tutorial = Find<TutorialManager>();
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { 8 }, Shown(tutorial));

        CrateBox crates = Find<CrateBox>();
        crates.OnPressCrateBox(0);
        Find<CrateBoxUnlockScreen>().PayGem();
        EngineHost.Run(0.1f);
        // Paying gems starts the opening sequence, and no prompt shows while it runs.
        Assert.Empty(Shown(tutorial));
        ItemGainedUIScreen gained = Find<ItemGainedUIScreen>();
        gained.OnOpenCrateButtonPress();
        // The gained-items screen is closed again and again until a prompt appears. The bound of
        // 20 tries makes a stuck screen fail the assertion below instead of hanging.
        for (int i = 0; i < 20 && Shown(tutorial).Length == 0; i++)
        {
            gained.ScreenClosed();
            EngineHost.Run(0.1f);
        }
        Assert.Equal(new[] { 9 }, Shown(tutorial));

        tutorial.GoToShop();
        Assert.Equal(new[] { 10 }, Shown(tutorial));
        tutorial.OpenedFreeCrateBox();
        Assert.Equal(new[] { 11 }, Shown(tutorial));
        tutorial.GoToInventoryScreen();
        Assert.Equal(new[] { 12 }, Shown(tutorial));
        // Tuning: a part page shows its prompt, the robot page the first one again.
        inventory = Find<InventoryMainUI>();
        // Index of the active tuning prompt, or -1 when none is active, as List.FindIndex returns.
        Func<int> tuningShown = () => tutorial.m_TuningTutorialGroup.m_GroupList.FindIndex(prompt => prompt.activeSelf);
        inventory.GoToInventoryGroup((int)EInventoryIndex.Head);
        EngineHost.Step();
        // The head part page shows tuning prompt 2, and going back to the main robot page shows
        // prompt 0 again.
        Assert.Equal(2, tuningShown());
        inventory.GoToInventoryGroup((int)EInventoryIndex.Main);
        EngineHost.Step();
        Assert.Equal(0, tuningShown());
        Find<ChampionshipScreen_UI>().OpenScreen();
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { 13 }, Shown(tutorial));

        // A championship round played in the arena (CGameMode counts it), then back to the menu.
        GameInstance.m_ChampionshipRoundsPlayed++;
        // The championship round count is raised directly. After this restart, step 14 is shown at
        // once, with no extra Run.
        Restart();
        tutorial = Find<TutorialManager>();
        Assert.Equal(new[] { 14 }, Shown(tutorial));
        Find<ChampionshipScreen_UI>().OpenTierMapButton();
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { 15 }, Shown(tutorial));
        tutorial.FinishedTierMapScreenTutorial();
        Assert.Equal(new[] { 16 }, Shown(tutorial));
        bool finished = false;
        CEventManager.AddListener<CEventPlayer_TutorialFinished>(evt => finished = true);
        tutorial.EndTutorial();
        // The short run lets the finish event be handled before the checks below.
        EngineHost.Run(0.1f);

        Assert.True(finished);
        Assert.True(CPlayerData.m_HasFinishedTutorial);
        // Finishing deactivates the whole tutorial object.
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Cancelling and "Al" keep the default name and leave the screen open. "Ali" is accepted and
    /// closes it. Twenty-six letters are cut to the first twenty and accepted. No Run follows
    /// CloseScreen, so these effects happen right away.
    /// </summary>
    [Theory]
    [InlineData(null, "PlayerName", true)]
    [InlineData("Al", "PlayerName", true)]
    [InlineData("Ali", "Ali", false)]
    [InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZ", "ABCDEFGHIJKLMNOPQRST", false)]
    public void NameShorterThanThreeCharactersIsRefusedAndTheKeyboardKeepsTwenty(string typed, string name, bool screenStaysOpen)
    {
        StartMenu();
        StartPlayerNameScreen nameScreen = Find<StartPlayerNameScreen>();

        TypeOnKeyboard(Find<PlayerRenameUI>().OnEditNameButtonPress, typed);
        nameScreen.CloseScreen();

        Assert.Equal(name, CPlayerData.PlayerName);
        Assert.Equal(screenStaysOpen, nameScreen.m_ScreenGroup.activeSelf);
    }

    [Fact]
    public void RenamedRobotAndItsMachineKeepTheNameAfterARestart()
    {
        StartMenu();
        RobotRenameUI rename = Find<RobotRenameUI>();
        // A fresh save names the robot "Robo".
        Assert.Equal("Robo", rename.m_NameText.text);

        TypeOnKeyboard(rename.OnEditNameButtonPress, "Titan");
        // Submitting the keyboard alone writes both the robot name and the first machine's name;
        // nothing has to be closed.
        Assert.Equal("Titan", CPlayerData.RobotName);
        Assert.Equal("Titan", CPlayerData.m_Machine1.m_Name);
        Restart();

        Assert.Equal("Titan", Find<RobotRenameUI>().m_NameText.text);
        Assert.Equal("Titan", CPlayerData.m_Machine1.m_Name);
    }

    [Fact]
    public void SettingsShowThePlayerNameSwitchTheLightsAndOpenTheCommunity()
    {
        StartMenu();
        NameThePlayer("Alice");
        Setting_UI settings = Find<Setting_UI>();

        settings.OpenScreen();
        // Choosing the second light setup turns on its group and turns off all three parts of the
        // first setup.
        settings.OnSelectLigh2();
        settings.GoToFacebookGroup();

        Assert.Equal("Alice", settings.m_NameText.text);
        Assert.True(settings.m_LightGroup2.activeSelf);
        Assert.False(settings.m_LightGroup1_Light.activeSelf || settings.m_LightGroup1_BG.activeSelf || settings.m_LightGroup1_Floor.activeSelf);
        // OpenedURLs records every address opened, in order, so exactly one entry means only the
        // community button opened anything.
        Assert.Equal(new[] { "https://www.facebook.com/groups/examplegamecommunity" }, Application.OpenedURLs);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void ChosenLightSetupIsAppliedAgainOnTheNextStart(int light)
    {
        StartMenu();
        Setting_UI settings = Find<Setting_UI>();
        // 0 picks the first light setup and 1 the second; the index is saved and applied again
        // after the restart.
        if (light == 0) settings.OnSelectLigh1();
        else settings.OnSelectLigh2();
        Restart();

        settings = Find<Setting_UI>();
        Assert.Equal(light, CPlayerData.m_SelectedLightIndex);
        Assert.Equal(light == 1, settings.m_LightGroup2.activeSelf);
        Assert.Equal(light == 0, settings.m_LightGroup1_Light.activeSelf);
    }

    /// <summary>
    /// A save at step 0 shows prompt 0 and clears the core equipped before the restart to None. A
    /// save at 7 shows prompt 7 and keeps the Medium core. A save at 17, past the last prompt (16),
    /// shows nothing and finishes the tutorial.
    /// </summary>
    [Theory]
    [InlineData(0, new[] { 0 }, ECore.None, false)]
    [InlineData(7, new[] { 7 }, ECore.Medium, false)]
    [InlineData(17, new int[0], ECore.Medium, true)]
    public void TutorialResumesAtItsSavedStep(int savedStep, int[] shown, ECore core, bool finished)
    {
        bool finishedEvent = false;
        CEventManager.AddListener<CEventPlayer_TutorialFinished>(evt => finishedEvent = true);
        StartMenu();
        CPlayerData.PlayerName = "Alice";
        InventoryBase.Equip_Core(InventoryBase.m_InventoryPartDataList.m_CorePartList.Find(p => p.m_CoreIndex == ECore.Medium), false);
        CPlayerData.m_TutorialIndex = savedStep;
        Restart();
        EngineHost.Run(0.5f);

        TutorialManager tutorial = Find<StartPlayerNameScreen>().m_Tutorial;
        Assert.Equal(shown, Shown(tutorial));
        Assert.Equal(core, CPlayerData.Core.m_CoreIndex);
        // For a finished row, the event, the saved flag and the hidden tutorial must all hold; for
        // the other rows, at least one of them must not.
        Assert.Equal(finished, finishedEvent && CPlayerData.m_HasFinishedTutorial && !tutorial.gameObject.activeSelf);
    }

    [Fact]
    public void VoiceIsRecordedAfterTheCountdownPlaysBackAndPlaysWhenAMatchStarts()
    {
        StartMenu();
        RecordAudioScreen screen = Find<RecordAudioScreen>();
        // Every AudioSource under SoundManager is collected to check muting and which source
        // plays.
        AudioSource[] sources = UnityEngine.Object.FindObjectOfType<SoundManager>().GetComponentsInChildren<AudioSource>();

        screen.OpenScreen();
        Assert.True(screen.m_MainScreenNoRecordingGrp.activeSelf);
        screen.OnPressRecord();
        EngineHost.Run(1.1f);
        // 1.1 seconds after Record is pressed, the countdown reads 2. Three more seconds bring up
        // the recording screen, with every sound muted.
        Assert.Equal("2", screen.m_StartRecordCountdownTimerText.text);
        EngineHost.Run(3f);
        Assert.True(screen.m_RecordingScreen.activeSelf);
        Assert.True(sources.All(s => s.mute));
        float recordingStart = Time.time;
        Assert.True(EngineHost.StepUntil(() => screen.m_RecordDoneScreen.activeSelf, 10f));

        // Recording lasts about 6 seconds from the recording screen's appearance to the done
        // screen, and the clip is exactly 6 seconds long.
        Assert.InRange(Time.time - recordingStart, 6f, 6.5f);
        Assert.False(screen.m_RecordingScreen.activeSelf);
        Assert.True(SoundManager.HasValidRecording());
        Assert.False(sources.Any(s => s.mute));
        screen.OnPressPlayRecord();
        // Single fails unless exactly one source plays, so playback must not also start other
        // sounds.
        AudioSource voice = sources.Single(s => s.isPlaying);
        Assert.Equal(6f, voice.clip.length);

        EngineHost.Run(6f);
        Assert.False(voice.isPlaying);
        // After playback ends, loading the Robot scene and tapping to start the match plays the
        // same recording again.
        EngineHost.LoadScene("Robot");
        CSingleton<CGameMode>.Instance.TapScreenStartGame();
        Assert.True(voice.isPlaying);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Android rows expect one pair of store addresses and iPhone the other. The Linux row expects
    /// the same addresses as iPhone.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android, "https://play.google.com/store/apps/details?id=com.example.gameone", "https://play.google.com/store/apps/details?id=com.example.gametwo")]
    [InlineData(RuntimePlatform.IPhonePlayer, "https://itunes.apple.com/us/app/example-game-one/id0000000001", "https://itunes.apple.com/us/app/example-game-two/id0000000002")]
    [InlineData(RuntimePlatform.LinuxPlayer, "https://itunes.apple.com/us/app/example-game-one/id0000000001", "https://itunes.apple.com/us/app/example-game-two/id0000000002")]
    public void LinkButtonsOpenTheirAddressesAndEscapeQuits(RuntimePlatform platform, string game1, string game2)
    {
        Application.platform = platform;
        StartMenu();
        DevScreen dev = Find<DevScreen>();
        GoToWebsite website = Find<GoToWebsite>();

        dev.OpenScreen();
        dev.PressDiscordButton();
        dev.PressFBGroupButton();
        dev.PressGame1Button();
        dev.PressGame2Button();
        // The GoToWebsite component adds the fifth address, after the four dev-screen buttons.
        website.GoToLink();
        EngineHost.Step();
        Assert.False(EngineHost.QuitRequested);
        // Quit is not requested before Escape. Escape is then put in the keys pressed this frame,
        // and one step handles it and requests quit.
        Input.KeysDown.Add(KeyCode.Escape);
        EngineHost.Step();

        Assert.Equal(new[] { "https://discord.gg/exampleinvite", "https://www.facebook.com/groups/examplegroup", game1, game2, "https://example.com/game" }, Application.OpenedURLs);
        Assert.True(EngineHost.QuitRequested);
    }

    /// <summary>
    /// With the mouse, or with a finger on a phone.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer)]
    [InlineData(RuntimePlatform.Android)]
    public void DraggingOverTheFoodEatsItStageByStageUntilTheLoveModelShows(RuntimePlatform platform)
    {
        Application.platform = platform;
        // Sets the mouse position and a single moved touch to the same point, so the same steps
        // work with a mouse or on a phone.
        Action<Vector3> point = position =>
        {
            Input.mousePosition = position;
            Input.touches = new[] { new Touch { fingerId = 0, position = position, phase = TouchPhase.Moved } };
        };
        StartMenu();
        TouchRaycastFeedFood feed = Find<TouchRaycastFeedFood>();
        TouchRaycastBackup backup = Find<TouchRaycastBackup>();
        GameObject[] models = { feed.m_Model1, feed.m_Model2, feed.m_Model3, feed.m_LoveModel };
        Func<bool[]> shown = () => models.Select(m => m.activeSelf).ToArray();
        Assert.Equal(new[] { true, false, false, false }, shown());

        // On a phone the button reports the press of the finger that is among the touches.
        point(new Vector3(100f, 100f, 0f));
        // At (100, 100) the pointer is off the food, so pressing both buttons and waiting 2
        // seconds logs no "Eat". Moving to the screen centre starts eating within one step.
        feed.TouchScreenButton();
        backup.TouchScreenButton();
        EngineHost.Run(2f);
        Assert.DoesNotContain("Eat", EngineHost.Log);
        point(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
        EngineHost.Step();
        Assert.Contains("Eat", EngineHost.Log);
        Assert.Equal(true, feed.m_Animator.Parameters["Eating"]);
        // Each stage takes about 1.55 seconds. Three of them move from model 1 to 2 to 3 and then
        // to the love model, about 4.65 seconds in all.
        EngineHost.Run(1.55f);
        Assert.Equal(new[] { false, true, false, false }, shown());
        EngineHost.Run(1.55f);
        Assert.Equal(new[] { false, false, true, false }, shown());
        EngineHost.Run(1.55f);

        Assert.Equal(new[] { false, false, false, true }, shown());
        Assert.Equal(true, feed.m_Animator.Parameters["FinishEating"]);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EachGameEventSendsItsAnalyticsEventAndCrateAndTutorialAlsoLogToFacebook()
    {
        StartMenu();
        List<BasePartDataStruct> weapons = InventoryBase.m_InventoryPartDataList.m_WeaponPartList;
        InventoryBase.Equip_LShoulderWeapon(weapons[0], false);
        // The right weapon is chosen with a different index from the left, so the shoulder-weapon
        // value in the win event's data shows which side it came from.
        InventoryBase.Equip_RShoulderWeapon(weapons.First(w => w.m_WeaponIndex != weapons[0].m_WeaponIndex), false);
        CPlayerData.CurrentScreenIndex = 2;
        // The social log is cleared before the short run and analytics after it, so only analytics
        // drops what the screen change sends during that run.
        Facebook.Unity.FB.LoggedEvents.Clear();
        EngineHost.Run(0.1f);
        UnityEngine.Analytics.Analytics.Sent.Clear();

        CEvent[] events =
        {
            new CEventPlayer_PlayerLose(), new CEventPlayer_PlayerWin(), new CEventPlayer_PlayerGameStarted(),
            new CEventPlayer_AddCrateBox(1), new CEventPlayer_OpenCrateBox(false, 1), new CEventPlayer_OpenCrateBox(true, 1),
            new CEventPlayer_TutorialFinished(true), new CEventPlayer_FinishedWatchAd(0), new CEventPlayer_FinishedWatchAd(1),
            new CEventPlayer_OnFuseParts(true), new CEventPlayer_OnFuseParts(false), new CEventUI_TagTeamMatchesOver(2),
            new CEventUI_RenameRobot("Titan"), new CEventUI_RenameTagTeamName("Team"), new CEventUI_SwapMachine(),
            new CEventPlayer_OnBuyCrateBoxWithCoins(), new CEventPlayer_OnOpenCrateBoxCoinShopScreen(), new CEventPlayer_BoostBackward(),
            new CEventPlayer_BoostForward(), new CEventPlayer_BoostUpward(), new CEventPlayer_OpenShopScreen(), new CEventPlayer_OpenShopButtonUI(3),
        };
        // All 22 events are queued, then one run delivers them. Analytics receives one event per
        // queued event, in queue order.
        foreach (CEvent evt in events) CEventManager.QueueEvent(evt);
        EngineHost.Run(0.1f);

        var sent = UnityEngine.Analytics.Analytics.Sent;
        // The crate flag picks "Open CrateBox" or "With Gem". Ad 0 and ad 1 give "Skip Time Ad"
        // and "Get Gem Ad". For fusing, true means recurring and false means first time.
        Assert.Equal(new[] { "Match Lose", "Match Win", "Match Started", "Add CrateBox", "Open CrateBox", "Open CrateBox With Gem",
            "Tutorial Finished", "Skip Time Ad", "Get Gem Ad", "Fuse part recurring", "Fuse part first time", "TagTeamMatchesOver",
            "RenameRobot", "RenameTagTeamName", "SwapMachine", "BuyCrateBoxWithCoins", "OpenCrateBoxCoinShopScreen", "BoostBackward",
            "BoostForward", "BoostUpward", "OpenShopScreen", "OpenShopButtonUI" }, sent.Select(e => e.name));
        // sent[1] is the win event, whose data carries the right shoulder weapon.
        Assert.Equal((int)CPlayerData.RShoulderWeapon.m_WeaponIndex, (int)(EWeapon)sent[1].data["Robot R Shoulder Weapon"]);
        // sent[12] is the robot rename, carrying the new name.
        Assert.Equal("Titan", sent[12].data["Name"]);
        // Only the two crate openings and the tutorial finish reach the social log, in that order.
        Assert.Equal(new[] { "Open Crate", "Open Crate", Facebook.Unity.AppEventName.CompletedTutorial }, Facebook.Unity.FB.LoggedEvents.Select(e => e.name));
    }
}
