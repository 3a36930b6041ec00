using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    MenuScene m_Scene;

    /// <summary>
    /// The menu scene with the screens under test, started as the player starts the game: the
    /// save is loaded or created, then the online loading runs (when the backend is there).
    /// </summary>
    void StartMenu(Action<MenuScene> screens)
    {
        bool gameDataLoaded = false;
        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(evt => gameDataLoaded = true);
        EngineHost.RegisterScene("Start", 0, () =>
        {
            Scenes.BuildMenu();
            m_Scene = new MenuScene();
            screens(m_Scene);
        });
        EngineHost.LoadScene("Start");
        Assert.True(EngineHost.StepUntil(() => gameDataLoaded, 30f));
        EngineHost.StepUntil(() => PlayFabLogin.m_FinishedAllDataLoading, 5f);
    }

    static void MenuScreens(MenuScene scene)
    {
        scene.Screen<TutorialManager>(tutorial =>
        {
            tutorial.m_CrateTutorialGroup = scene.Part<TutorialGroup>();
            tutorial.m_TuningTutorialGroup = scene.Part<TutorialGroup>();
        });
        scene.Screen<StartPlayerNameScreen>();
        scene.Screen<PlayerRenameUI>();
        scene.Screen<ItemGainedUIScreen>();
    }

    /// <summary>The steps whose prompt the tutorial shows.</summary>
    static int[] Shown(TutorialManager tutorial)
    {
        return Enumerable.Range(0, tutorial.m_ScreenGroup.Count).Where(i => tutorial.m_ScreenGroup[i].activeSelf).ToArray();
    }

    void NameThePlayer(string name)
    {
        TypeOnKeyboard(m_Scene.Screen<PlayerRenameUI>().OnEditNameButtonPress, name);
        m_Scene.Screen<StartPlayerNameScreen>().CloseScreen();
        EngineHost.Run(0.5f);
    }

    /// <summary>The player presses a button that opens the keyboard, types and presses done (null: cancels).</summary>
    static void TypeOnKeyboard(Action pressButton, string text)
    {
        pressButton();
        EngineHost.Step();
        if (text == null) TouchScreenKeyboard.Cancel();
        else TouchScreenKeyboard.Submit(text);
        EngineHost.Run(0.1f);
    }

    [Fact]
    public void NewPlayerTypesANameAndClosingTheNameScreenStartsTheTutorial()
    {
        StartMenu(MenuScreens);
        StartPlayerNameScreen nameScreen = m_Scene.Screen<StartPlayerNameScreen>();
        PlayerRenameUI rename = m_Scene.Screen<PlayerRenameUI>();
        TutorialManager tutorial = m_Scene.Screen<TutorialManager>();
        Assert.True(nameScreen.m_ScreenGroup.activeSelf);

        TypeOnKeyboard(rename.OnEditNameButtonPress, "Al");
        nameScreen.CloseScreen();
        Assert.Equal("PlayerName", CPlayerData.PlayerName);
        Assert.True(nameScreen.m_ScreenGroup.activeSelf);

        TypeOnKeyboard(rename.OnEditNameButtonPress, "Alice");
        nameScreen.CloseScreen();
        EngineHost.Run(0.2f);

        Assert.Equal("Alice", CPlayerData.PlayerName);
        Assert.Equal("Alice", rename.m_NameText.text);
        Assert.False(nameScreen.m_ScreenGroup.activeSelf);
        Assert.Equal(new[] { 0 }, Shown(tutorial));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TutorialAdvancesOnItsButtonsAndEventsAcrossRestartsUntilFinished()
    {
        bool finished = false;
        CEventManager.AddListener<CEventPlayer_TutorialFinished>(evt => finished = true);
        StartMenu(MenuScreens);
        NameThePlayer("Alice");
        TutorialManager tutorial = m_Scene.Screen<TutorialManager>();
        Assert.Equal(new[] { 0 }, Shown(tutorial));
        Assert.False(tutorial.m_ShopButton.activeSelf);

        tutorial.GoToInventoryScreen();
        Assert.Equal(new[] { 1 }, Shown(tutorial));
        Assert.True(tutorial.m_CoreButton.enabled);
        Assert.False(tutorial.m_HeadButton.enabled);
        tutorial.GoToCoreScreen();
        Assert.Equal(new[] { 2 }, Shown(tutorial));

        // Dropping a part card on its slot equips it (InventoryMainUI, a skeleton today, calls these).
        InventoryPartData parts = InventoryBase.m_InventoryPartDataList;
        InventoryBase.Equip_Core(parts.m_CorePartList[0], false);
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { 3 }, Shown(tutorial));
        InventoryBase.Equip_Head(parts.m_HeadPartList[0], false);
        InventoryBase.Equip_Leg(parts.m_LegPartList[0], false);
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { 3 }, Shown(tutorial));
        InventoryBase.Equip_Arm(parts.m_ArmPartList[0], false);
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { 4 }, Shown(tutorial));
        InventoryBase.Equip_LWeapon(parts.m_WeaponPartList[0], false);
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { 5 }, Shown(tutorial));
        InventoryBase.Equip_Chip(parts.m_ChipPartList[0], false);
        EngineHost.Run(2.1f);
        Assert.Equal(new[] { 6 }, Shown(tutorial));
        Assert.True(tutorial.m_ShopButton.activeSelf);
        tutorial.ExitInventoryScreen();
        Assert.Equal(7, CPlayerData.m_TutorialIndex);

        // Three quick-fight wins in the arena, then back to the menu: the crate they earn is step 8.
        CPlayerData.SetQuickFightWinAmount(3);
        QuitGame();
        StartMenu(MenuScreens);
        tutorial = m_Scene.Screen<TutorialManager>();
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { 8 }, Shown(tutorial));

        CrateBox crates = m_Scene.Screen<CrateBox>();
        crates.OnPressCrateBox(0);
        m_Scene.Screen<CrateBoxUnlockScreen>().PayGem();
        EngineHost.Run(0.1f);
        Assert.Empty(Shown(tutorial));
        ItemGainedUIScreen gained = m_Scene.Screen<ItemGainedUIScreen>();
        gained.OnOpenCrateButtonPress();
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
        m_Scene.Screen<ChampionshipScreen_UI>().OpenScreen();
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { 13 }, Shown(tutorial));

        // A championship round played in the arena (CGameMode counts it), then back to the menu.
        GameInstance.m_ChampionshipRoundsPlayed++;
        QuitGame();
        StartMenu(MenuScreens);
        tutorial = m_Scene.Screen<TutorialManager>();
        Assert.Equal(new[] { 14 }, Shown(tutorial));
        m_Scene.Screen<ChampionshipScreen_UI>().OpenTierMapButton();
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { 15 }, Shown(tutorial));
        tutorial.FinishedTierMapScreenTutorial();
        Assert.Equal(new[] { 16 }, Shown(tutorial));
        tutorial.EndTutorial();
        EngineHost.Run(0.1f);

        Assert.True(finished);
        Assert.True(CPlayerData.m_HasFinishedTutorial);
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }
}
