using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene's other screens: the inventory, the fight screens, the championship and its
/// tier map, the tag team, names, settings, voice, the tutorial, the menu's robot and its food,
/// the labels that show the player's numbers, and the small behaviours of the menu's art.
/// </summary>
public static partial class Scenes
{
    /// <summary>The text types the game raises, each shown by a label of the menu.</summary>
    static readonly ETextType[] s_Labels =
    {
        ETextType.Coin, ETextType.Gem, ETextType.Level, ETextType.PlayerName, ETextType.PlayerRobotName, ETextType.TagTeamName,
        ETextType.HP, ETextType.AtkPower, ETextType.Energy, ETextType.EnergyMax, ETextType.WinStreak, ETextType.TournamentWinStreak,
        ETextType.LHandWeapon, ETextType.RHandWeapon, ETextType.LShoulderWeapon, ETextType.RShoulderWeapon,
        ETextType.Chip, ETextType.Chip2, ETextType.Chip3,
    };

    /// <summary>The robot on the main menu.</summary>
    public static GameObject MenuRobot;

    /// <summary>The menu's label of each text type.</summary>
    public static Dictionary<ETextType, TextMeshProUGUI> Labels;

    static readonly EPartSlot[] s_Slots =
    {
        EPartSlot.Core, EPartSlot.Head, EPartSlot.Arm, EPartSlot.Leg, EPartSlot.LWeapon, EPartSlot.RWeapon,
        EPartSlot.LShoulderWeapon, EPartSlot.RShoulderWeapon, EPartSlot.Chip, EPartSlot.Chip2, EPartSlot.Chip3,
    };

    /// <summary>The sort keys, each sorting one way on its first press and the other on the next.</summary>
    static readonly string[] s_SortKeys = { "HP", "Atk", "Energy", "Level", "Index", "Stars" };

    static void BuildMenuScreens(MenuScene scene, PartImage_ScriptableObject images, MainMenuMasterUI mainMenu)
    {
        InventoryMainUI inventory = BuildInventory(scene, images);
        BuildFightScreens(scene);
        ChampionshipScreen_UI championship = scene.Screen<ChampionshipScreen_UI>(screen =>
        {
            screen.m_LevelName = ELevelName.Robot;
            screen.m_CurrentScreenIndex = 4;
        });
        GameObject createNameScreen = Group("CreateTeamNameScreen", false);
        scene.Screen<TagTeamCreateNameScreen>(screen => screen.m_ScreenGroup = createNameScreen);
        scene.Screen<TagTeamScreen_UI>(screen =>
        {
            screen.m_CreateTeamNameScreen = createNameScreen;
            screen.m_SliderGrp = Group("TagTeamRankingSlider", false);
            screen.m_FindTagTeamInfoList = Rows<FindTagTeamInfo_UI>(scene, screen.transform, 5);
            screen.m_CreatorJoinerInfoUIList = Rows<CreatorJoinerInfo_UI>(scene, screen.transform, 5);
            screen.m_RankUIList = Rows<TagTeamRanking_UI>(scene, screen.transform, 10);
            // The partner's robot, beside the player's on the team screen.
            GameObject partner = DisplayRobot("PartnerRobot", screen.transform);
            screen.m_RobotDisplay2 = partner;
            screen.m_RobotRigSetupTag = partner.GetComponent<RobotRigSetup>();
            screen.m_RobotWeaponSetupTag = partner.GetComponent<BuildRobotDisplayMesh>();
            screen.m_LevelName = ELevelName.Robot;
            screen.m_CurrentScreenIndex = 3;
        });
        scene.Screen<TutorialManager>(tutorial =>
        {
            tutorial.m_CrateTutorialGroup = scene.Part<TutorialGroup>(tutorial.transform);
            tutorial.m_TuningTutorialGroup = scene.Part<TutorialGroup>(tutorial.transform);
            tutorial.m_TestRunButton = UI<Button>("TestRunButton");
            tutorial.m_TestRunButton.gameObject.AddComponent<OpenLevel>().m_LevelName = ELevelName.Robot;
            tutorial.m_ChampionshipScreen = championship;
            tutorial.m_InventoryScreen = inventory;
        });
        scene.Screen<PlayerRenameUI>();
        scene.Screen<StartPlayerNameScreen>();
        scene.Screen<RobotRenameUI>();
        scene.Screen<Setting_UI>();
        scene.Screen<RecordAudioScreen>();
        scene.Screen<DevScreen>();
        new GameObject("CloseApp", typeof(CloseApp));
        EngineHost.Spawn<GoToWebsite>("WebsiteButton", link => link.m_WebLink = "https://example.com/game");
        EngineHost.Spawn<ResetGame>("ResetGameButton");
        Labels = s_Labels.ToDictionary(label => label, label => UI<TextMeshProUGUI>(label + "Text"));
        foreach (ETextType label in s_Labels)
            Labels[label].gameObject.AddComponent<TextUpdate>().m_TextDataType = label;
        BuildMenuRobot(mainMenu.m_ScreenGroup.transform);
    }

    static List<T> Rows<T>(MenuScene scene, Transform parent, int count) where T : Component
    {
        return Enumerable.Range(0, count).Select(i => scene.Part<T>(parent)).ToList();
    }

    /// <summary>
    /// The inventory screen (hidden until a page opens): a page per group, the card list with its
    /// card template, the side card with the area that feeds it, the dragged card, a slot per
    /// equippable place with a display for each weapon and chip slot, and the sort buttons; and the
    /// switch between the player's machines.
    /// </summary>
    static InventoryMainUI BuildInventory(MenuScene scene, PartImage_ScriptableObject images)
    {
        InventoryMainUI inventory = EngineHost.Spawn<InventoryMainUI>("InventoryScreen", screen =>
        {
            screen.m_ScreenGroup = Child("ScreenGroup", screen.transform);
            screen.m_GroupList = Enum.GetNames(typeof(EInventoryIndex)).Select(n => Child(n, screen.m_ScreenGroup.transform)).ToList();
            screen.m_PartUIGroup = Child("PartList", screen.m_ScreenGroup.transform).transform;
            screen.m_PartUIPrefab = Card("PartUI", false, null, images);
            screen.m_PartUIPrefab.gameObject.SetActive(false);
            screen.m_SidePartUI = Card("SidePartUI", true, screen.m_ScreenGroup.transform, images);
            screen.m_DraggedPartUI = Card("DraggedPartUI", false, screen.transform, images);
        });
        Transform group = inventory.m_ScreenGroup.transform;
        EngineHost.Spawn<UpgradeAreaUI>("SideCardArea", area => area.m_InventoryMainUI = inventory, group);
        foreach (EPartSlot partSlot in s_Slots)
        {
            EngineHost.Spawn<SlotAreaUI>(partSlot + "Slot", slot =>
            {
                slot.m_InventoryMainUI = inventory;
                slot.m_PartSlot = partSlot;
            }, group);
            if (partSlot < EPartSlot.LWeapon) continue;
            EngineHost.Spawn<UIEquipPartListener>(partSlot + "Display", display =>
            {
                display.m_ImageList = images;
                display.m_PartType = partSlot >= EPartSlot.Chip ? EPartSlot.Chip : EPartSlot.Weapon;
                display.m_WeaponSlot = partSlot;
                display.m_ChipSlot = partSlot;
                display.m_Image = Child("Image", display.transform).AddComponent<Image>();
                display.m_TextTop = Child("Top", display.transform).AddComponent<TextMeshProUGUI>();
                display.m_TextBtm = Child("Bottom", display.transform).AddComponent<TextMeshProUGUI>();
                display.m_TextBtm.text = "Drag here";
            }, group);
        }
        SortUI_Group sortGroup = EngineHost.Spawn<SortUI_Group>("SortGroup", sort => sort.m_ScreenGroup = Child("SortButtons", sort.transform), group);
        sortGroup.m_ScreenGroup.SetActive(false);
        foreach (string key in s_SortKeys)
            EngineHost.Spawn<SortUI>("Sort" + key, sort =>
            {
                sort.m_InventoryUI = inventory;
                sort.m_SortMethod = (ESortMethod)Enum.Parse(typeof(ESortMethod), key + "_Ascending");
                sort.m_SortMethod_Inverse = (ESortMethod)Enum.Parse(typeof(ESortMethod), key + "_Descending");
            }, sortGroup.m_ScreenGroup.transform);
        // Shown in the scene, so that the objects under it wake at load and start on the first frame,
        // as a scene's do (the slot displays listen for the loaded parts); hidden after that.
        inventory.StartCoroutine(HideAfterFirstFrame(inventory.m_ScreenGroup));
        scene.Screen<MachineSwitchUI>(ui => ui.m_ImageList = Enumerable.Range(0, 3).Select(i => Child("Machine" + i, ui.transform).AddComponent<Image>()).ToList());
        return inventory;
    }

    static IEnumerator HideAfterFirstFrame(GameObject group)
    {
        yield return null;
        group.SetActive(false);
    }

    /// <summary>
    /// A part card with every text, image and group its inspector names; child 0 is the look of
    /// the dragged copy.
    /// </summary>
    static PartUI Card(string name, bool isSideUI, Transform parent, PartImage_ScriptableObject images)
    {
        return EngineHost.Spawn<PartUI>(name, card =>
        {
            Child("DragShadow", card.transform);
            card.m_IsSideUI = isSideUI;
            card.m_ImageList = images;
            foreach (System.Reflection.FieldInfo field in typeof(PartUI).GetFields())
            {
                if (field.FieldType == typeof(TextMeshProUGUI) || field.FieldType == typeof(Image))
                    field.SetValue(card, Child(field.Name, card.transform).AddComponent(field.FieldType));
                else if (field.FieldType == typeof(GameObject))
                    field.SetValue(card, Child(field.Name, card.transform));
            }
            card.m_StarUI = EngineHost.Spawn<StarUI>("Stars", stars =>
            {
                stars.m_StarGroup = Enumerable.Range(1, 5).Select(i => Child(i + " stars", stars.transform)).ToList();
                stars.m_ColorList = Enumerable.Repeat(Color.white, 5).ToList();
                stars.m_StarImages = new List<Image>();
            }, card.transform);
        }, parent);
    }

    /// <summary>
    /// The quick fight with its crate-slot-full screen, the tournament ladder, and the notice for a
    /// fight tried without a core, whose button hides it.
    /// </summary>
    static void BuildFightScreens(MenuScene scene)
    {
        scene.Screen<QuickFightUI>(ui =>
        {
            ui.m_LevelName = ELevelName.Robot;
            ui.m_CurrentScreenIndex = 2;
        });
        scene.Screen<Tournament_UI>(ui =>
        {
            // A picture of each of the ladder's thirty opponents.
            ui.m_OpponentImages = Enumerable.Range(0, 30).Select(i => Child("Opponent" + i, ui.transform).AddComponent<Image>().gameObject).ToList();
            ui.m_LevelName = ELevelName.Robot;
            ui.m_CurrentScreenIndex = 1;
        });
        scene.Screen<NoCoreScreen>(screen =>
        {
            screen.m_ScreenGroup = Notice("NoCoreScreenGroup", screen.transform);
        });
    }

    /// <summary>
    /// A notice, hidden until the game shows it, with the OK button that hides it.
    /// </summary>
    static GameObject Notice(string name, Transform parent)
    {
        GameObject notice = Child(name, parent);
        notice.SetActive(false);
        EngineHost.Spawn<UIButtonFunction>("OkButton", ok => ok.m_HideObject = notice, notice.transform);
        return notice;
    }

    /// <summary>
    /// The robot on the main menu with its prompt to build it, and its food: the menu camera sees
    /// the robot's mouth, a collider tagged "Trigger", and the food follows the finger.
    /// </summary>
    static void BuildMenuRobot(Transform mainMenu)
    {
        Camera camera = EngineHost.Spawn<Camera>("Main Camera", cam =>
        {
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0f, 0f, -10f);
            cam.gameObject.AddComponent<LerpToPosition>();
            cam.gameObject.AddComponent<FPSDisplay>();
        });
        MenuRobot = DisplayRobot("MenuRobot", null);
        GameObject buildPrompt = Child("TapToBuild", MenuRobot.transform);
        EngineHost.Spawn<TapToBuildUI>("TapToBuildUI", ui => ui.m_TextImageDisplay = buildPrompt, MenuRobot.transform);
        EngineHost.Spawn<Collider>("Mouth", mouth => mouth.tag = "Trigger");
        EngineHost.Spawn<TouchRaycastFeedFood>("FeedFood", feed =>
        {
            feed.m_Model1 = Child("Food1", feed.transform);
            feed.m_Model2 = Child("Food2", feed.transform);
            feed.m_Model3 = Child("Food3", feed.transform);
            feed.m_LoveModel = Child("LoveModel", feed.transform);
            // The food shows its first model until a meal begins.
            foreach (GameObject later in new[] { feed.m_Model2, feed.m_Model3, feed.m_LoveModel }) later.SetActive(false);
            feed.m_Animator = feed.gameObject.AddComponent<Animator>();
            feed.m_DebugRotation = Child("DebugRotation", feed.transform);
            feed.m_DebugText = Child("DebugText", feed.transform).AddComponent<Text>();
            feed.gameObject.AddComponent<TouchRaycastBackup>().m_DebugText = feed.m_DebugText;
            GameObject food = Child("Food", feed.transform);
            food.AddComponent<FollowMouse>().m_OffsetZ = 10f;
            RandomizeTexture look = food.AddComponent<RandomizeTexture>();
            look.m_Sprite = food.AddComponent<SpriteRenderer>();
            look.m_RandomSpriteList = Enumerable.Range(0, 3).Select(i => new Sprite()).ToList();
        });
        EngineHost.Spawn<RotateConstant>("RotatingLight");
        EngineHost.Spawn<TransformLerpToZero>("MenuRobotIntro", null, mainMenu);
        EngineHost.Spawn<DelayPlayAnim>("PlayButtonAnimation", anim => anim.m_Anim = anim.gameObject.AddComponent<Animation>(), mainMenu);
    }

    /// <summary>
    /// A robot for show: its part rigs, what lights up with the core, the booster effect, and the
    /// weapon mounts.
    /// </summary>
    static GameObject DisplayRobot(string name, Transform parent)
    {
        GameObject robot = Child(name, parent);
        robot.SetActive(false);
        PartRigs(robot.transform);
        RobotRigSetup setup = robot.AddComponent<RobotRigSetup>();
        setup.m_ObjectsBindedWithCore = new List<GameObject> { Child("CoreLight", robot.transform) };
        setup.m_PelvisBoosterFX = Child("PelvisBoosterFX", robot.transform);
        setup.m_RobotRig = robot;
        BuildRobotDisplayMesh weapons = robot.AddComponent<BuildRobotDisplayMesh>();
        weapons.m_LWeapon = Child("LWeaponMount", robot.transform);
        weapons.m_RWeapon = Child("RWeaponMount", robot.transform);
        weapons.m_LShoulderWeapon = Child("LShoulderWeaponMount", robot.transform);
        weapons.m_RShoulderWeapon = Child("RShoulderWeaponMount", robot.transform);
        robot.SetActive(true);
        return robot;
    }

    /// <summary>
    /// A rig per body part, its mesh as child 0, mirrored parts twice: the menu's robots and the
    /// arena's have the same.
    /// </summary>
    public static void PartRigs(Transform robot)
    {
        foreach (string part in new[] { "Head", "Chest", "Pelvis", "Clavicle_L", "Clavicle_R", "Shoulder_L", "Shoulder_R", "Elbow_L", "Elbow_R",
            "Wrist_L", "Wrist_R", "Leg_L", "Leg_R", "Feet_L", "Feet_R" })
        {
            GameObject rig = Child(part + "_Rig", robot);
            Child(part + "Mesh", rig.transform).AddComponent<MeshFilter>().gameObject.AddComponent<MeshRenderer>();
            rig.AddComponent<RobotPartRig>();
        }
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }
}
