/*
 * Builds in code the objects and inspector links of the two registered scenes: the menu at build
 * index 0 and the arena at 1. Register gives EngineHost a builder for each scene. BuildMenu
 * creates the menu's managers and screens and shares one part-image asset among them.
 * BuildCrateScreens links the crate slots, their unlock and shop screens and the main menu to each
 * other, then returns the main menu for the remaining screens. Each helper call creates new
 * objects named after the element they stand for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the start: the scenes are not written, so this creates the objects the
/// menu scene ("Start", build index 0) and the arena ("Robot", 1) hold, with the inspector fields
/// the code needs.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        // The builders are passed as delegates, not called here; Program then loads "Start" by
        // name.
        EngineHost.RegisterScene("Start", 0, BuildMenu);
        EngineHost.RegisterScene("Robot", 1, ArenaScene.Build);
    }

    /// <summary>
    /// The menu scene: its managers, its loading screen, the screen that pays for the robot's
    /// defences while the player was away, the crate screens and the menu's other screens.
    /// </summary>
    public static void BuildMenu()
    {
        new GameObject("GameManager", typeof(CGameManager), typeof(CPlayerData), typeof(CPartsManager));
        // On an object of its own: it keeps itself across scenes, while each scene loads the save
        // with its own GameManager.
        new GameObject("GameInstance", typeof(GameInstance));
        new GameObject("PlayFab", typeof(PlayFabLogin), typeof(PlayFabFriendGroup));
        // The sound clips are blank AudioClips that carry only a name, one for each entry and in
        // the order written.
        EngineHost.Spawn<SoundManager>("SoundManager", sound => sound.m_AudioClipList = new[] { "SFX_UIChime", "SFX_UIChime2",
            "SFX_Booster", "SFX_Explosion1", "SFX_Explosion2", "SFX_ProjectileHit", "SFX_DamageHit" }.Select(n => new AudioClip { name = n }).ToList());
        new GameObject("Analytics", typeof(UnityAnalytic), typeof(FacebookManager));
        EngineHost.Spawn<LoadingScreen>("LoadingScreen", loading => loading.m_ScreenGrp = Child("LoadingScreenGroup", loading.transform));
        EngineHost.Spawn<DefendedCountScreen>("DefendedCountScreen", screen =>
        {
            // Passing false creates the group inactive, so the defended-count screen starts
            // hidden. The item-gained groups below start hidden the same way.
            screen.m_ScreenGroup = Group("DefendedCountScreenGroup", false);
            screen.m_WinCountText = UI<TextMeshProUGUI>("DefendedCountText");
            screen.m_CoinRewardText = UI<TextMeshProUGUI>("DefendedCoinRewardText");
        });
        // One asset holds a sprite list for each part enum, and the item-gained screen is given
        // this same instance.
        PartImage_ScriptableObject images = new PartImage_ScriptableObject
        {
            m_WeaponImageList = Sprites(typeof(EWeapon)), m_ChipImageList = Sprites(typeof(EChip)), m_CoreImageList = Sprites(typeof(ECore)),
            m_HeadImageList = Sprites(typeof(EHead)), m_ArmImageList = Sprites(typeof(EArm)), m_LegImageList = Sprites(typeof(ELeg)),
        };
        MenuScene scene = new MenuScene();
        scene.Share(images);
        // BuildCrateScreens runs first because it is an argument, so the crate screens and the
        // main menu exist before BuildMenuScreens receives that main menu.
        BuildMenuScreens(scene, images, BuildCrateScreens(images));
    }

    /// <summary>
    /// The four crate slots, the screens that unlock a crate or buy one into an empty slot, the
    /// screen that shows a crate's rewards, and the gem shop with its free crate.
    /// </summary>
    static MainMenuMasterUI BuildCrateScreens(PartImage_ScriptableObject images)
    {
        // Both the unlock screen and the crate slots read the two crate sprites through this one
        // asset.
        CrateImage_ScriptableObject crateImages = new CrateImage_ScriptableObject { m_NormalCrate = new Sprite(), m_SuperCrate = new Sprite() };
        // The unlock screen is spawned before the crate slots because CrateBox's setup stores a
        // reference to it. The screen's reference back to the crate box is set once that box
        // exists.
        CrateBoxUnlockScreen unlockScreen = EngineHost.Spawn<CrateBoxUnlockScreen>("CrateBoxUnlockScreen", screen =>
        {
            screen.m_ScreenGroup = Group("UnlockScreenGroup");
            screen.m_SkipTimerGroup = Group("SkipTimerGroup");
            screen.m_UnlockButton = Group("UnlockButton");
            screen.m_AnotherBoxUnlocking_Grp = Group("AnotherBoxUnlockingGroup");
            screen.m_GemNeededText1 = UI<TextMeshProUGUI>("GemNeededText1");
            screen.m_GemNeededText2 = UI<TextMeshProUGUI>("GemNeededText2");
            screen.m_CrateImage = UI<Image>("UnlockCrateImage");
            screen.m_TimeNeeded = UI<TextMeshProUGUI>("TimeNeededText");
            screen.m_DescriptionText = UI<TextMeshProUGUI>("DescriptionText");
            screen.m_TitleText = UI<TextMeshProUGUI>("TitleText");
            screen.m_CrateImageSO = crateImages;
        });
        CrateBox crateBox = EngineHost.Spawn<CrateBox>("CrateBox", crates =>
        {
            crates.m_CrateBoxUnlockScreen = unlockScreen;
            // Each slot list has four entries, for example CrateImage0 to CrateImage3, so one slot
            // index reaches the matching element in every list.
            crates.m_ImageList = UIList<Image>("CrateImage");
            crates.m_LockImageList = UIList<Image>("LockImage");
            // UIList returns components, so the empty-crate markers are made as Transforms and
            // then turned into their GameObjects.
            crates.m_EmptyCrateUIList = UIList<Transform>("EmptyCrate").ConvertAll(empty => empty.gameObject);
            crates.m_ButtonList = UIList<Button>("CrateButton");
            crates.m_TimerTextList = UIList<TextMeshProUGUI>("TimerText");
            crates.m_UnlockScreenTimerText = UI<TextMeshProUGUI>("UnlockScreenTimerText");
            crates.m_CrateList = new List<ECrateType>();
            crates.m_CrateImageSO = crateImages;
        });
        // Completes the two-way link: the unlock screen now reaches the crate box that was created
        // holding a reference to it.
        unlockScreen.m_CrateBoxManager = crateBox;
        EngineHost.Spawn<CrateBoxShopScreen>("CrateBoxShopScreen", shop =>
        {
            shop.m_CrateBoxManager = crateBox;
            shop.m_ScreenGroup = Group("CrateShopScreenGroup");
        });
        EngineHost.Spawn<NotEnoughMoneyScreen>("NotEnoughMoneyScreen", screen => screen.m_ScreenGroup = Notice("NotEnoughMoneyGroup", null));
        EngineHost.Spawn<ItemGainedUIScreen>("ItemGainedUIScreen", screen =>
        {
            screen.m_StarUI = Stars("ItemStarUI");
            screen.m_ImageList = images;
            screen.m_UIGroup = Group("ItemGainedGroup", false);
            screen.m_CrateGrp = Group("GainedCrateGroup", false);
            screen.m_Image = UI<Image>("ItemImage");
            screen.m_CrateImage = UI<Image>("GainedCrateImage");
            screen.m_CoinImage = UI<Image>("CoinImage");
            screen.m_GemImage = UI<Image>("GemImage");
            screen.m_Text = UI<TextMeshProUGUI>("ItemText");
            screen.m_HPText = UI<TextMeshProUGUI>("HPText");
            screen.m_AtkText = UI<TextMeshProUGUI>("AtkText");
            screen.m_ShieldText = UI<TextMeshProUGUI>("ShieldText");
            screen.m_EnText = UI<TextMeshProUGUI>("EnText");
            screen.m_ChipEnText = UI<TextMeshProUGUI>("ChipEnText");
            screen.m_CrateName = UI<TextMeshProUGUI>("CrateNameText");
        });
        MainMenuMasterUI mainMenu = EngineHost.Spawn<MainMenuMasterUI>("MainMenu", menu =>
        {
            menu.m_ScreenGroup = Group("MainMenuGroup");
            menu.m_TagTeamButton = UI<Button>("TagTeamButton");
            menu.m_ChampionshipButton = UI<Button>("ChampionshipButton");
            menu.m_TierDisplayStarUI = Stars("TierStarUI");
            menu.m_TierNumberText = UI<TextMeshProUGUI>("TierNumberText");
            menu.m_ExpBarImage = UI<Image>("ExpBarImage");
            menu.m_ExpAmountText = UI<TextMeshProUGUI>("ExpAmountText");
        });
        EngineHost.Spawn<Shop_UI>("Shop", shop =>
        {
            shop.m_ScreenGroup = Group("ShopScreenGroup");
            shop.m_SliderGrp = Group("ShopSlider");
            shop.m_CrateBoxManager = crateBox;
            shop.m_MainMenu = mainMenu;
            // Creates six confirm panels, ShopConfirm0 to ShopConfirm5, all inactive.
            shop.m_ShopConfirmUIList = Enumerable.Range(0, 6).Select(i => Group("ShopConfirm" + i, false)).ToList();
            // Moving the panels under the shop's screen group means hiding that group hides them
            // as well. m_ScreenGroup must already be set above, or this line throws.
            shop.m_ShopConfirmUIList.ForEach(confirm => confirm.transform.parent = shop.m_ScreenGroup.transform);
            shop.m_TimerReachedMainMenuImage = Group("FreeCrateReadyMenuImage");
            shop.m_TimerReachedShopImage = Group("FreeCrateReadyShopImage");
            shop.m_TimerText = UI<TextMeshProUGUI>("FreeCrateTimerText");
            shop.m_FreeCrateButton = UI<Button>("FreeCrateButton");
        });
        // Returned so that BuildMenu can pass the main menu on to the rest of the menu screens.
        return mainMenu;
    }

    /// <summary>
    /// Groups are active by default; pass false for one that should start hidden.
    /// </summary>
    static GameObject Group(string name, bool active = true)
    {
        GameObject group = new GameObject(name);
        group.SetActive(active);
        return group;
    }

    static T UI<T>(string name) where T : Component
    {
        // The component is added when the object is created, so GetComponent finds it. For
        // Transform it returns the object's own transform.
        return new GameObject(name, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// The index is appended to each name: UIList&lt;Button&gt;("CrateButton") with the default
    /// count of 4 gives CrateButton0 to CrateButton3.
    /// </summary>
    static List<T> UIList<T>(string name, int count = 4) where T : Component
    {
        return Enumerable.Range(0, count).Select(i => UI<T>(name + i)).ToList();
    }

    /// <summary>
    /// Five star groups (one per star count) and a colour per grade.
    /// </summary>
    static StarUI Stars(string name)
    {
        return EngineHost.Spawn<StarUI>(name, stars =>
        {
            // Creates five groups and five images; for "TierStarUI" the groups are named
            // TierStarUIGroup0 to TierStarUIGroup4.
            stars.m_StarGroup = UIList<Transform>(name + "Group", 5).ConvertAll(group => group.gameObject);
            stars.m_StarImages = UIList<Image>(name + "Image", 5);
            // Fills the colour list with 25 entries, all white.
            stars.m_ColorList = Enumerable.Repeat(Color.white, 25).ToList();
        });
    }

    /// <summary>
    /// A blank sprite for every member of a part enum, indexed as the part's enum value.
    /// </summary>
    static List<Sprite> Sprites(Type partEnum)
    {
        // Enum.GetNames returns names sorted by value, so for an enum numbered 0, 1, 2 the sprite
        // at index 1 belongs to value 1. Each sprite is named after its enum member.
        return Enum.GetNames(partEnum).Select(name => new Sprite { name = name }).ToList();
    }
}
