/*
 * Drives the crate flow through the live scene objects: crates go into a row of four slots, one at
 * a time unlocks on a timer that advances with frames and with reported time away, and the timer
 * can be skipped with gems or shortened by an ad. An opened crate grants parts, coins and gems
 * through the reward screen, and the shop sells crates for gems, a free crate on its own timer and
 * a slot crate for coins. Each test starts the game through StartMenu or StartAfterTutorial before
 * touching any crate object. Slot contents are checked both on CrateBox.m_CrateList and on the
 * saved CPlayerData.m_CrateIndexList, which the tests expect to match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Crates: earned, unlocked on a timer, skipped with gems or an ad, opened, and bought in the shop.
/// </summary>
public class CrateTests : GameTest
{
    /// <summary>
    /// Weapons no crate may roll at championship tier 1; the per-type content theory rejects any of
    /// these among the gained parts.
    /// </summary>
    static readonly EWeapon[] s_WeaponsLockedAtTierOne = { EWeapon.Rocket, EWeapon.ENShield, EWeapon.Drill, EWeapon.Flamethrower, EWeapon.Mortar };

    /// <summary>
    /// Looked up on every access rather than cached, so after QuitGame and a new start the tests
    /// reach the new scene's objects and not destroyed ones.
    /// </summary>
    static CrateBox Crates { get { return Object.FindObjectOfType<CrateBox>(); } }
    static CrateBoxUnlockScreen UnlockScreen { get { return Object.FindObjectOfType<CrateBoxUnlockScreen>(); } }
    static Shop_UI Shop { get { return Object.FindObjectOfType<Shop_UI>(); } }

    /// <summary>
    /// The game's start. The crate screens don't wait on the online loading, so it counts as done
    /// while the game starts, and is left as it was for the tests after.
    /// </summary>
    void StartMenu()
    {
        bool onlineLoaded = PlayFabLogin.m_FinishedAllDataLoading;
        PlayFabLogin.m_FinishedAllDataLoading = true;
        StartGame();
        PlayFabLogin.m_FinishedAllDataLoading = onlineLoaded;
    }

    /// <summary>
    /// A player past the tutorial, in the first championship tier.
    /// </summary>
    void StartAfterTutorial()
    {
        StartMenu();
        // Index 11 is not below 9, so PayGem charges gems here; the gem-price theory lowers it to
        // 8 to get the free tutorial skip.
        CPlayerData.m_TutorialIndex = 11;
        CPlayerData.m_HasFinishedTutorial = true;
        PlayFabLogin.m_ChampionshipTier = 1;
    }

    /// <summary>
    /// Queues an event and advances two frames before returning, so every caller asserts only after
    /// the event has been delivered.
    /// </summary>
    static void Queue(CEvent evt)
    {
        CEventManager.QueueEvent(evt);
        EngineHost.Step();
        EngineHost.Step();
    }

    /// <summary>
    /// Adds the crate to the first free slot and then presses slot 0, so it assumes slot 0 is empty
    /// beforehand; the unlock screen it opens is left open for the caller.
    /// </summary>
    static void StartUnlocking(ECrateType crateType)
    {
        Crates.AddToCrateList((int)crateType);
        Crates.OnPressCrateBox(0);
        UnlockScreen.UnlockBox();
    }

    /// <summary>
    /// All six owned-part lists in one list, so a test can compare counts or take the parts gained
    /// as a set difference before and after a crate.
    /// </summary>
    static List<BasePartDataStruct> OwnedParts()
    {
        InventoryPartData parts = InventoryBase.m_InventoryPartDataList;
        return parts.m_CorePartList.Concat(parts.m_HeadPartList).Concat(parts.m_ArmPartList).Concat(parts.m_LegPartList)
            .Concat(parts.m_WeaponPartList).Concat(parts.m_ChipPartList).ToList();
    }

    [Fact]
    public void ThreeQuickFightWinsPutACrateInTheFirstEmptySlotOnTheNextLoad()
    {
        StartAfterTutorial();
        // Slot 2 is the only empty slot, so the crate earned by three wins has exactly one place
        // to go, and filling it makes the row full.
        CPlayerData.m_CrateIndexList = new List<int> { 1, 2, 0, 1 };
        for (int i = 0; i < 3; i++)
        {
            CPlayerData.WinQuickFight();
        }
        QuitGame();

        StartMenu();

        // The three wins are used up on the load that places the crate, so the counter is back at
        // zero.
        Assert.Equal(0, CPlayerData.QuickFightWinAmount);
        Assert.Contains(Crates.m_CrateList[2], new[] { ECrateType.Normal, ECrateType.Super });
        Assert.Equal(Crates.m_CrateList.Select(crate => (int)crate), CPlayerData.m_CrateIndexList);
        Assert.True(CPlayerData.m_IsCrateSlotFull);
    }

    [Fact]
    public void UnlockRunsOneTimerWithFramesAndTimeAwayThenTheCrateOpensOnTap()
    {
        StartAfterTutorial();
        // A Super crate sits in slot 1 while the Normal crate is started in slot 0, giving a
        // second crate to try to unlock during the first one's timer.
        Crates.AddToCrateList((int)ECrateType.Super, 1);
        StartUnlocking(ECrateType.Normal);
        UnlockScreen.CloseScreen();

        Crates.OnPressCrateBox(1);
        // Only one timer runs at a time: a second crate shows the another-box-unlocking group and
        // no unlock button.
        Assert.True(UnlockScreen.m_AnotherBoxUnlocking_Grp.activeSelf);
        Assert.False(UnlockScreen.m_UnlockButton.activeSelf);
        UnlockScreen.CloseScreen();

        EngineHost.Run(2f);
        Assert.InRange(CPlayerData.CrateTimePassed, 1.9, 2.1);
        // The prefix fits a two-hour countdown less about two seconds, such as 1:59:58.
        Assert.StartsWith("1:59:5", Crates.m_TimerTextList[0].text);
        // 7200 seconds away covers the whole two hours, so the slot's label changes to the open
        // prompt.
        Queue(new CFabEvent_EvaluateTimePassed(7200));
        Assert.Equal("Tap to Open", Crates.m_TimerTextList[0].text);

        int partCount = OwnedParts().Count;
        Crates.OnPressCrateBox(0);

        // A Normal crate grants five parts, matching its row in the per-type theory.
        Assert.Equal(partCount + 5, OwnedParts().Count);
        // Slot 0 is emptied while the Super crate stays in slot 1, recorded as 2; opening also
        // stops the timer and resets the elapsed time to zero.
        Assert.Equal(new List<int> { 0, 2, 0, 0 }, CPlayerData.m_CrateIndexList);
        Assert.False(CPlayerData.m_HasActivatedCrateTimer);
        Assert.Equal(0.0, CPlayerData.CrateTimePassed);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OpeningACrateIsSentToAnalyticsWithHowItWasPaid()
    {
        StartAfterTutorial();
        UnityEngine.Analytics.Analytics.Sent.Clear();
        // 200 gems are enough for the first gem skip of a Normal crate, which costs 20 with no
        // time passed.
        Queue(new CEventPlayer_SetGem(200));
        StartUnlocking(ECrateType.Normal);
        UnlockScreen.PayGem();
        EngineHost.Step();
        // The second crate is opened by its timer instead, so it is logged without the gem suffix.
        StartUnlocking(ECrateType.Normal);
        Queue(new CFabEvent_EvaluateTimePassed(7200));
        Crates.OnPressCrateBox(0);
        EngineHost.Step();
        // The tutorial's crate is opened free, not with gems.
        CPlayerData.m_TutorialIndex = 8;
        StartUnlocking(ECrateType.Normal);
        UnlockScreen.PayGem();
        EngineHost.Step();

        // Only events whose names start with the open prefix are compared, so any other analytics
        // sent during the test don't affect the order checked.
        Assert.Equal(new[] { "Open CrateBox With Gem", "Open CrateBox", "Open CrateBox" },
            UnityEngine.Analytics.Analytics.Sent.Select(e => e.name).Where(name => name.StartsWith("Open CrateBox")));
    }

    [Fact]
    public void AFinishedAdMovesTheCrateTimerOnByHalfAnHour()
    {
        StartAfterTutorial();
        StartUnlocking(ECrateType.Normal);

        // The ad result lands over the next frames; 0.6 seconds of running lets it finish and move
        // the elapsed time by 1800 seconds.
        UnlockScreen.WatchAd();
        EngineHost.Run(0.6f);

        // 1800 from the ad plus the fraction of a second the frames themselves add.
        Assert.InRange(CPlayerData.CrateTimePassed, 1800.0, 1801.0);
        Assert.Equal(1, CPlayerData.m_CrateWatchAdAmount);
        Assert.False(UnlockScreen.m_ScreenGroup.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheRewardScreenShowsEachPartThenGrantsCoinsThenGems()
    {
        StartAfterTutorial();
        ItemGainedUIScreen screen = Object.FindObjectOfType<ItemGainedUIScreen>();
        List<string> rolledNames = new List<string>();
        bool finished = false;
        // Records the names rolled into the crate so the screen's one-by-one display can be
        // compared with them in order.
        CEventManager.AddListener<CEventUI_OpenWeaponGainedUI>(evt => rolledNames.AddRange(evt.m_PartGainList.Select(part => part.m_Name)));
        CEventManager.AddListener<CEventPlayer_FinishedGetCrateItem>(evt => finished = true);
        int coins = CPlayerData.CoinAmount;

        // A tournament reward: a tier 3 crate with 20 gems.
        Crates.GetCrateContent(ECrateType.Tournament, 0, 20, 3);
        EngineHost.Step();
        Assert.True(screen.m_CrateGrp.activeSelf);
        Assert.Equal("Tournament Crate", screen.m_CrateName.text);

        // The first part is shown right after opening; each ScreenClosed then steps to the next,
        // so nine parts need eight more closes.
        screen.OnOpenCrateButtonPress();
        List<string> shownNames = new List<string> { screen.m_Text.text };
        for (int i = 1; i < rolledNames.Count; i++)
        {
            screen.ScreenClosed();
            shownNames.Add(screen.m_Text.text);
        }
        Assert.Equal(9, shownNames.Count);
        Assert.Equal(rolledNames, shownNames);

        screen.ScreenClosed();
        Assert.True(screen.m_CoinImage.enabled);
        // After the last part the screen shows the coin amount as text, and the coins are only
        // added to the player on the next frame.
        int coinsShown = int.Parse(screen.m_Text.text);
        Assert.InRange(coinsShown, 1500, 2000);
        EngineHost.Step();
        Assert.Equal(coins + coinsShown, CPlayerData.CoinAmount);

        screen.ScreenClosed();
        Assert.True(screen.m_GemImage.enabled);
        EngineHost.Step();
        // 20 gems from the crate on top of the player's 200.
        Assert.Equal(220, CPlayerData.GemAmount);

        // The close after the gems ends the sequence: the finished event fires and the screen
        // hides.
        screen.ScreenClosed();
        EngineHost.Step();
        Assert.True(finished);
        Assert.False(screen.m_UIGroup.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheShopSellsCratesForGemsGivesTheFreeCrateAndSellsASlotCrateForCoins()
    {
        StartAfterTutorial();
        int partCount = OwnedParts().Count;
        Shop.OpenScreen();
        Assert.DoesNotContain(Shop.m_ShopConfirmUIList, confirm => confirm.activeSelf);
        Shop.OnPressShopUIButton(0);
        // Pressing shop button 0 opens only the first of the six confirm panels.
        Assert.Equal(new[] { true, false, false, false, false, false }, Shop.m_ShopConfirmUIList.Select(confirm => confirm.activeSelf));
        // Closed with a confirm open: no confirm stays over the menu.
        Shop.CloseScreen();
        Assert.DoesNotContain(Shop.m_ShopConfirmUIList, confirm => confirm.activeInHierarchy);
        Shop.OpenScreen();

        Shop.OnPressBuyButton(0);
        EngineHost.Step();
        // Button 0 costs 150 gems (see the refusal theory), leaving 50 of the player's 200, and
        // grants nine parts.
        Assert.Equal(50, CPlayerData.GemAmount);
        Assert.Equal(partCount + 9, OwnedParts().Count);
        Assert.False(Shop.m_ScreenGroup.activeSelf);

        Assert.True(Shop.m_FreeCrateButton.interactable);
        // Button 5 is the free crate: five parts, then the button is disabled and its six-hour
        // timer starts from zero.
        Shop.OnPressBuyButton(5);
        EngineHost.Step();
        Assert.Equal(partCount + 9 + 5, OwnedParts().Count);
        Assert.False(Shop.m_FreeCrateButton.interactable);
        Assert.InRange(CPlayerData.FreeCrateTimePassed, 0.0, 0.1);

        CrateBoxShopScreen coinShop = Object.FindObjectOfType<CrateBoxShopScreen>();
        Queue(new CEventPlayer_SetCoin(6000));
        // The argument is the slot the coin crate goes into; the crate it places there is recorded
        // as 1.
        coinShop.OpenScreen(2);
        coinShop.BuyCrateButton();
        EngineHost.Step();
        // The slot crate costs exactly 6000 coins, so the whole balance is spent.
        Assert.Equal(0, CPlayerData.CoinAmount);
        Assert.Equal(new List<int> { 0, 0, 1, 0 }, CPlayerData.m_CrateIndexList);
        Assert.False(coinShop.m_ScreenGroup.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// The skip price falls as the timer runs, is waived while the tutorial is before its crate
    /// step, and with too few gems the crate stays shut.
    /// </summary>
    [Theory]
    [InlineData(ECrateType.Normal, 11, 0, 200, 180)]
    [InlineData(ECrateType.Normal, 11, 3600, 200, 190)]
    [InlineData(ECrateType.Super, 11, 20000, 200, 195)]
    [InlineData(ECrateType.Super, 8, 0, 0, 0)]
    [InlineData(ECrateType.Normal, 11, 0, 19, 19)]
    public void PayGemTakesThePriceForTheTimeLeft(ECrateType crateType, int tutorialIndex, int secondsAway, int gems, int gemsAfter)
    {
        StartAfterTutorial();
        CPlayerData.m_TutorialIndex = tutorialIndex;
        StartUnlocking(crateType);
        Queue(new CEventPlayer_SetGem(gems));
        Queue(new CFabEvent_EvaluateTimePassed(secondsAway));
        Crates.OnPressCrateBox(0);

        UnlockScreen.PayGem();
        EngineHost.Step();

        // A crate counts as opened when gems were taken or the tutorial index is below 9. Example
        // rows: 200 to 180 at no time passed costs 20; after 3600 seconds it costs 10; a Super
        // crate after 20000 seconds costs 5; with 19 gems nothing is taken and the crate stays.
        bool opened = gems != gemsAfter || tutorialIndex < 9;
        Assert.Equal(gemsAfter, CPlayerData.GemAmount);
        // An opened crate leaves its slot None and closes the unlock screen; a refused one keeps
        // both.
        Assert.Equal(opened ? ECrateType.None : crateType, Crates.m_CrateList[0]);
        Assert.Equal(!opened, UnlockScreen.m_ScreenGroup.activeSelf);
    }

    [Theory]
    [InlineData(ECrateType.Normal, 5, new EPartSlot[0])]
    [InlineData(ECrateType.Super, 9, new EPartSlot[0])]
    [InlineData(ECrateType.Tournament, 9, new EPartSlot[0])]
    [InlineData(ECrateType.Core, 6, new[] { EPartSlot.Core })]
    [InlineData(ECrateType.Head, 6, new[] { EPartSlot.Head })]
    [InlineData(ECrateType.Arm, 6, new[] { EPartSlot.Arm })]
    [InlineData(ECrateType.Leg, 6, new[] { EPartSlot.Leg })]
    [InlineData(ECrateType.Chip, 4, new[] { EPartSlot.Chip })]
    [InlineData(ECrateType.Weapon, 6, new[] { EPartSlot.Weapon })]
    public void EachCrateTypeGivesItsCountOfPartsOfItsTypesUnlockedAtTheTier(ECrateType crateType, int count, EPartSlot[] partTypes)
    {
        StartAfterTutorial();
        List<BasePartDataStruct> owned = OwnedParts();

        // Tier 1 as the last argument, which is why the tier-1 locked weapons and Bumblebee parts
        // must not appear.
        Crates.GetCrateContent(crateType, 0, 0, 1);

        // Parts gained are the owned list after the crate minus the list before it.
        List<BasePartDataStruct> gained = OwnedParts().Except(owned).ToList();
        Assert.Equal(count, gained.Count);
        // Normal, Super and Tournament crates take no type filter, so any part type is accepted
        // for them.
        if (partTypes.Length > 0)
        {
            Assert.All(gained, part => Assert.Contains(part.m_PartType, partTypes));
        }
        Assert.DoesNotContain(gained, part => part.m_Name.StartsWith("Bumblebee")
            || (part.m_PartType == EPartSlot.Weapon && s_WeaponsLockedAtTierOne.Contains(part.m_WeaponIndex)));
    }

    [Theory]
    [InlineData(20999, false, "0h 10m 00s")]
    [InlineData(21600, true, "Collect")]
    public void TheFreeCrateComesBackAfterSixHours(int secondsAway, bool ready, string timerText)
    {
        StartAfterTutorial();
        EngineHost.Step();
        // Claims the free crate first, so its six-hour timer is running before any time away is
        // reported.
        Shop.OnPressBuyButton(5);

        Queue(new CFabEvent_EvaluateTimePassed(secondsAway));

        // 21600 seconds is six hours; 20999 falls just over ten minutes short, so the button stays
        // off and the menu marker hidden.
        Assert.Equal(ready, Shop.m_FreeCrateButton.interactable);
        Assert.Equal(ready, Shop.m_TimerReachedMainMenuImage.activeSelf);
        Assert.Equal(timerText, Shop.m_TimerText.text);
    }

    [Theory]
    [InlineData(0, 150)]
    [InlineData(1, 50)]
    [InlineData(2, 100)]
    [InlineData(3, 100)]
    [InlineData(4, 100)]
    public void AShopCrateIsRefusedBelowItsGemPrice(int button, int price)
    {
        StartAfterTutorial();
        int partCount = OwnedParts().Count;
        Shop.OpenScreen();
        // One gem below the price must be refused with nothing taken and the shop left open;
        // exactly the price is then accepted and spends everything.
        Queue(new CEventPlayer_SetGem(price - 1));

        Shop.OnPressBuyButton(button);
        EngineHost.Step();
        Assert.Equal(price - 1, CPlayerData.GemAmount);
        Assert.Equal(partCount, OwnedParts().Count);
        Assert.True(Shop.m_ScreenGroup.activeSelf);

        Queue(new CEventPlayer_SetGem(price));
        Shop.OnPressBuyButton(button);
        EngineHost.Step();
        Assert.Equal(0, CPlayerData.GemAmount);
        Assert.True(OwnedParts().Count > partCount);
    }

    [Fact]
    public void ASlotCrateIsRefusedWithoutItsCoinPriceOrAFreeSlot()
    {
        StartAfterTutorial();
        CrateBoxShopScreen coinShop = Object.FindObjectOfType<CrateBoxShopScreen>();
        // 5999 is one coin short of the 6000 price, so the purchase is refused and the
        // not-enough-money screen is shown.
        Queue(new CEventPlayer_SetCoin(5999));
        coinShop.OpenScreen(1);

        coinShop.BuyCrateButton();
        EngineHost.Step();

        Assert.Equal(5999, CPlayerData.CoinAmount);
        Assert.Equal(ECrateType.None, Crates.m_CrateList[1]);
        Assert.True(Object.FindObjectOfType<NotEnoughMoneyScreen>().m_ScreenGroup.activeSelf);

        // Crates granted while no crate is unlocking fill the slots; a full row takes no coins.
        Queue(new CEventPlayer_SetCoin(6000));
        // With no crate unlocking, each granted crate fills the next empty slot, so four grants
        // fill the row.
        for (int i = 0; i < 4; i++)
        {
            Queue(new CEventPlayer_AddCrateBox(1));
        }
        Assert.Equal(new List<int> { 1, 1, 1, 1 }, CPlayerData.m_CrateIndexList);
        coinShop.BuyCrateButton();
        EngineHost.Step();
        // With no free slot the purchase takes no coins, even though 6000 would pay for it, and
        // the screen still closes.
        Assert.Equal(6000, CPlayerData.CoinAmount);
        Assert.False(coinShop.m_ScreenGroup.activeSelf);
    }
}
