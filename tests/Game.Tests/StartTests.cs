/*
 * These tests drive the game's start, save, reset, money and main-menu code under an engine host
 * that is advanced by hand, then check player data, UI labels and log lines. Most tests call
 * StartGame, change state through queued events or direct calls, and advance time with Run, Step
 * or StepUntil before asserting. Queued events take effect only after the host steps, so every
 * event is followed by a step before its result is read. A test that needs a second start calls
 * QuitGame first, and the first test shows the save file exists after that call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start, the save, time away, reset, money and the main menu.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void FirstStartCreatesTheDefaultSave()
    {
        StartGame();

        Assert.Contains("Create new save data", EngineHost.Log);
        Assert.Equal(1000, CPlayerData.CoinAmount);
        Assert.Equal(200, CPlayerData.GemAmount);
        Assert.Equal("Robo", CPlayerData.RobotName);
        Assert.NotEmpty(InventoryBase.m_InventoryPartDataList.m_CorePartList);
        Assert.True(PlayFabLogin.m_HasLogin);
        // Half a second gives the loading screen time to go before the check that it is gone.
        EngineHost.Run(0.5f);
        Assert.False(Object.FindObjectOfType<LoadingScreen>());

        QuitGame();
        Assert.True(File.Exists(Path.Combine(DataPath, "savedGames.gd")));
    }

    [Fact]
    public void SecondStartLoadsWhatWasSaved()
    {
        StartGame();
        PastTheTutorial();
        BasePartDataStruct core = InventoryBase.m_InventoryPartDataList.m_CorePartList[0];
        InventoryBase.Equip_Core(core, false);
        CPlayerData.RobotName = "Ironclad";
        CEventManager.QueueEvent(new CEventPlayer_AddCoin(500));
        CEventManager.QueueEvent(new CEventPlayer_AddGem(-50));
        int partCount = InventoryBase.m_InventoryPartDataList.m_WeaponPartList.Count;
        QuitGame();
        // Putting defaults back in memory means the values checked after the next start must come
        // from the save: 1000 + 500 = 1500 coins and 200 - 50 = 150 gems.
        CPlayerData.CreateDefaultData();

        StartGame();

        Assert.Contains("Load save data", EngineHost.Log);
        Assert.Equal(1500, CPlayerData.CoinAmount);
        Assert.Equal(150, CPlayerData.GemAmount);
        Assert.Equal("Ironclad", CPlayerData.RobotName);
        Assert.Equal(core.m_CoreIndex, CPlayerData.Core.m_CoreIndex);
        Assert.Equal(partCount, InventoryBase.m_InventoryPartDataList.m_WeaponPartList.Count);
    }

    [Fact]
    public void ASaveWithoutTheSecondAndThirdChipLoadsThemEmpty()
    {
        StartGame();
        QuitGame();
        foreach (string chip in new[] { "m_Chip2", "m_Chip3" })
        {
            // Reflection nulls the two private chip fields on the saved game, and the save is then
            // rewritten, so the next start reads a save that lacks those chips.
            typeof(CGameData).GetField(chip, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(CSaveLoad.m_SavedGame, null);
        }
        CSaveLoad.Save();

        StartGame();

        Assert.Equal(new[] { EChip.None, EChip.None }, new[] { CPlayerData.Chip2.m_ChipIndex, CPlayerData.Chip3.m_ChipIndex });
    }

    [Fact]
    public void ResetStartsOverWithANewSave()
    {
        StartGame();
        CEventManager.QueueEvent(new CEventPlayer_AddCoin(500));
        CPlayerData.AddExp(40);
        CPlayerData.TagTeamName = "Bolt Brothers";
        EngineHost.Run(1f);
        // With the log cleared, a later "Create new save data" line can only come from the reset.
        EngineHost.Log.Clear();

        Find<ResetGame>().ResetGameData();
        // This waits at most five seconds of stepped time for the reset to write its new save.
        EngineHost.StepUntil(() => EngineHost.Log.Contains("Create new save data"), 5f);
        EngineHost.Run(0.5f);

        Assert.Contains("Create new save data", EngineHost.Log);
        Assert.Equal(1000, CPlayerData.CoinAmount);
        Assert.Equal(0, PlayerPrefs.GetInt("ResetGame"));
        // No exp and no team, also on the next start.
        string[] shown = { Find<MainMenuMasterUI>().m_ExpAmountText.text, Scenes.Labels[ETextType.TagTeamName].text };
        QuitGame();
        StartGame();
        EngineHost.Run(0.5f);
        Assert.Equal(new[] { "0 / 100", "", "0 / 100", "" }, shown.Concat(new[] { Find<MainMenuMasterUI>().m_ExpAmountText.text, Scenes.Labels[ETextType.TagTeamName].text }));
    }

    [Fact]
    public void MoneyEventsUpdateTheAmountsAndTheirLabels()
    {
        StartGame();
        TextMeshProUGUI coinLabel = Scenes.Labels[ETextType.Coin];

        CEventManager.QueueEvent(new CEventPlayer_AddCoin(250));
        CEventManager.QueueEvent(new CEventPlayer_AddGem(30));
        EngineHost.Run(0.1f);

        Assert.Equal(1250, CPlayerData.CoinAmount);
        Assert.Equal(230, CPlayerData.GemAmount);
        Assert.Equal("1250", coinLabel.text);
    }

    /// <summary>
    /// Each row gives the gems flag, the start amount, the amount added and the result: coins stop
    /// at 999999999, coins can go to -300 from zero, and gems stop at 99999 whether they start near
    /// the cap or one add overshoots it.
    /// </summary>
    [Theory]
    [InlineData(false, 999999990, 20, 999999999)]
    [InlineData(false, 0, -300, -300)]
    [InlineData(true, 99990, 20, 99999)]
    [InlineData(true, 0, 100000, 99999)]
    public void CoinsAndGemsStopAtTheirCaps(bool gems, int start, int add, int expected)
    {
        StartGame();

        CEventManager.QueueEvent(gems ? new CEventPlayer_SetGem(start) : new CEventPlayer_SetCoin(start));
        // A single Step after each queued event is enough, because events are delivered on the
        // next frame.
        EngineHost.Step();
        CEventManager.QueueEvent(gems ? new CEventPlayer_AddGem(add) : new CEventPlayer_AddCoin(add));
        EngineHost.Step();

        Assert.Equal(expected, gems ? CPlayerData.GemAmount : CPlayerData.CoinAmount);
    }

    [Fact]
    public void MainMenuUnlocksAndShowsRankAndExp()
    {
        StartGame();
        MainMenuMasterUI menu = Object.FindObjectOfType<MainMenuMasterUI>();
        CPlayerData.AddExp(40);
        EngineHost.Run(1f);

        Assert.True(menu.m_TagTeamButton.interactable);
        Assert.True(menu.m_ChampionshipButton.interactable);
        // 40 exp is below the 100 needed, so the tier stays 1 with only the first star shown.
        Assert.Equal("1", menu.m_TierNumberText.text);
        Assert.True(menu.m_TierDisplayStarUI.m_StarGroup[0].activeSelf);
        Assert.False(menu.m_TierDisplayStarUI.m_StarGroup[1].activeSelf);
        Assert.Equal("40 / 100", menu.m_ExpAmountText.text);
    }

    [Fact]
    public void ExpBarLevelsUpOnceAndKeepsTheCarryOver()
    {
        StartGame();
        MainMenuMasterUI menu = Object.FindObjectOfType<MainMenuMasterUI>();
        CPlayerData.AddExp(130);
        // 130 exp gives one level up and shows the 30 left over; adding 70 more reaches 100, which
        // is a second level up leaving 0. The log therefore holds exactly two "Level up" lines.
        EngineHost.Run(6f);
        Assert.Equal("30 / 100", menu.m_ExpAmountText.text);

        CPlayerData.AddExp(70);
        EngineHost.Run(6f);
        Assert.Equal("0 / 100", menu.m_ExpAmountText.text);
        Assert.Equal(2, EngineHost.Log.FindAll(line => line == "Level up").Count);
    }

    [Fact]
    public void EventsAreDeliveredOnTheNextFrameAndAHandlerMayRemoveItself()
    {
        List<int> delivered = new List<int>();
        CEventManager.EventDelegate<CEventPlayer_AddCoin> once = null;
        once = evt =>
        {
            delivered.Add(evt.m_CoinValue);
            // The handler removes itself during delivery, so the second queued event finds no
            // listener and only 1 is recorded.
            CEventManager.RemoveListener(once);
        };
        CEventManager.AddListener(once);
        // Removing a listener that was never added must not throw.
        CEventManager.RemoveListener<CEventPlayer_SetCoin>(evt => { });

        CEventManager.QueueEvent(new CEventPlayer_AddCoin(1));
        CEventManager.QueueEvent(new CEventPlayer_AddCoin(2));
        // Queuing alone delivers nothing until the host steps.
        Assert.Empty(delivered);
        EngineHost.Step();
        EngineHost.Step();

        Assert.Equal(new[] { 1 }, delivered);
    }

    [Fact]
    public void AMissingOrUnreadableSaveLoadsAsFalse()
    {
        Assert.False(CSaveLoad.Load());

        // A file whose text is not a save must also make Load return false, just like the missing
        // file above.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "savedGames.gd"), "not a save");

        Assert.False(CSaveLoad.Load());
    }
}
