using System;
using System.Collections.Generic;
using RootMotion.Dynamics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for the arena ("Robot", build index 1): the scene is not written, so this
/// builds the objects it holds with the inspector fields the code needs. The built objects are
/// kept here for the tests to drive and read.
/// </summary>
public static class ArenaScene
{
    public static RobotCharacter Player, Enemy;
    public static RobotCharacter PlayerTag, EnemyTag;
    public static CGameMode GameMode;
    public static TimeUpSawBlade SawBladeLeft, SawBladeRight;
    public static WinScreenUI WinScreen;
    public static OpenLevel MenuButton;
    public static ChampionshipWinStreakScreenUI WinStreakScreen;
    public static GameObject TapToFightGroup;
    public static Image BoostButton;
    public static PoolingManager Pool;

    public static void Build()
    {
        new GameObject("GameManager", typeof(CGameManager), typeof(CPlayerData), typeof(CPartsManager));
        new GameObject("Analytics", typeof(UnityAnalytic));

        // The ground that CharacterMovement checks for (layer 9), its top at y = 0.
        GameObject floor = Make("Floor", null, new Vector3(0f, -0.5f, 0f), typeof(Collider));
        floor.layer = 9;
        floor.GetComponent<Collider>().extents = new Vector3(20f, 0.5f, 5f);

        Player = Robot("PlayerRobot", true, -2f);
        Enemy = Robot("EnemyRobot", false, 2f);
        // The tag-team pair, inactive until the game mode brings them in: the partner fights on
        // the player's side (team 0) under the AI.
        PlayerTag = Robot("PlayerTagRobot", false, -3f);
        PlayerTag.m_TeamIndex = 0;
        PlayerTag.m_Mesh.transform.rotation = Player.m_Mesh.transform.rotation;
        EnemyTag = Robot("EnemyTagRobot", false, 3f);
        PlayerTag.gameObject.SetActive(false);
        EnemyTag.gameObject.SetActive(false);

        GameObject pooledFX = Prefab("PooledHitFX", typeof(ParticleSystem), typeof(DeactivateAfterTime));
        Pool = EngineHost.Spawn<PoolingManager>("PoolingManager", pool =>
        {
            pool.m_ProjectilePrefab = Prefab("Projectile", typeof(Projectile), typeof(Rigidbody));
            pool.m_PoolFX = new PoolFX_ScriptableObject { m_SlashHitFXPrefab = pooledFX, m_ExplosionFXPrefab = pooledFX,
                m_FlameHitFXPrefab = pooledFX, m_RocketHitFXPrefab = pooledFX };
        });

        SawBladeLeft = SawBlade("SawBladeLeft", -6f, 0f);
        SawBladeRight = SawBlade("SawBladeRight", 6f, 180f);

        WinScreen = EngineHost.Spawn<WinScreenUI>("WinScreen", win =>
        {
            win.m_ScreenGroup = Make("WinScreenGroup", win.transform, Vector3.zero);
            win.m_ScreenGroup.SetActive(false);
            win.m_WinCounterImage01 = Make("WinCounter01", win.transform, Vector3.zero, typeof(Image)).GetComponent<Image>();
            win.m_WinCounterImage02 = Make("WinCounter02", win.transform, Vector3.zero, typeof(Image)).GetComponent<Image>();
            win.m_WinCounterImage03 = Make("WinCounter03", win.transform, Vector3.zero, typeof(Image)).GetComponent<Image>();
            // The quick fight leaves the way back to the menu to this button.
            MenuButton = Make("MenuButton", win.m_ScreenGroup.transform, Vector3.zero, typeof(Button), typeof(OpenLevel)).GetComponent<OpenLevel>();
            MenuButton.m_LevelName = ELevelName.Start;
        });

        TapToFightGroup = new GameObject("TapToFightGroup");
        EngineHost.Spawn<TapToFightScreen>("TapToFightScreen", tap => tap.m_ScreenGrp = TapToFightGroup);
        BoostButton = new GameObject("BoostButton", typeof(Image), typeof(BoosterButtonUI)).GetComponent<Image>();

        CameraMovement camera = EngineHost.Spawn<CameraMovement>("Main Camera", cam =>
        {
            cam.m_Player = Player.m_Movement.transform;
            cam.m_Enemy = Enemy.m_Movement.transform;
            cam.m_PlayerTag = PlayerTag.m_Movement.transform;
            cam.m_EnemyTag = EnemyTag.m_Movement.transform;
            Make("Camera", cam.transform, Vector3.zero, typeof(Camera), typeof(CameraShake)).tag = "MainCamera";
        });
        // The light over the arena turns to the player; the tap controls of the first prototype.
        Make("Spotlight", null, new Vector3(0f, 6f, -3f), typeof(LookAt)).GetComponent<LookAt>().target = Player.m_Mesh.transform;
        PlayerInput input = Make("PlayerInput", null, Vector3.zero).AddComponent<PlayerInput>();
        input.m_AnimControl = Player.m_Mesh;
        input.m_TargetEnemy = Enemy.m_Mesh;

        WinStreakScreen = EngineHost.Spawn<ChampionshipWinStreakScreenUI>("WinStreakScreen", screen =>
        {
            screen.m_ScreenGroup = new GameObject("WinStreakScreenGroup");
            screen.m_ScreenGroup.SetActive(false);
            screen.m_WinStreakBonusText = Text("BonusText");
            screen.m_WinStreakText = Text("StreakText");
            screen.m_WinCountText = Text("WinCountText");
        });

        GameMode = EngineHost.Spawn<CGameMode>("GameMode", mode =>
        {
            mode.m_Camera = camera;
            mode.m_WinScreen = WinScreen;
            mode.m_ChampionshipEndWinStreakScreen = WinStreakScreen;
            mode.m_SawBladeLeft = SawBladeLeft;
            mode.m_SawBladeRight = SawBladeRight;
            mode.m_TagTeamRobotPlayer = PlayerTag;
            mode.m_TagTeamRobotEnemy = EnemyTag;
            mode.m_NormalStatUI = new GameObject("NormalStatUI");
            mode.m_TagTeamStatUI = new GameObject("TagTeamStatUI");
            mode.m_TapRaycastWholeScreen = new GameObject("TapRaycastWholeScreen");
            mode.m_TapToStartScreen = new GameObject("TapToStartScreen");
            mode.m_ChampionshipUI = new GameObject("ChampionshipUI");
            mode.m_ChampionshipMatchText = Text("MatchText");
            mode.m_ChampionshipEndMatchBtn = new GameObject("EndMatchButton", typeof(Button));
            mode.m_ChampionshipSkipMatchBtn = new GameObject("SkipMatchButton", typeof(Button));
        });
    }

    /// <summary>
    /// A robot: its movement object (controller, animator, ground checker, boost effect) holds the
    /// ragdoll, whose bones are hurt boxes on layer 10 with the weapon mounts on the arms.
    /// </summary>
    static RobotCharacter Robot(string name, bool isPlayer, float x)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        // Turned a quarter, so that the movement's local x runs across the arena and its local z
        // along the line the robots fight on.
        root.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

        GameObject mesh = Make("Mesh", root.transform, Vector3.zero, typeof(CharacterController), typeof(Animator));
        mesh.transform.position = new Vector3(x, 1f, 0f);
        mesh.transform.rotation = Quaternion.Euler(0f, isPlayer ? 90f : 270f, 0f);
        Make("GroundChecker", mesh.transform, new Vector3(0f, -1f, 0f));

        PuppetMaster puppet = Make("PuppetMaster", mesh.transform, Vector3.zero).AddComponent<PuppetMaster>();
        GameObject body = Bone("Body", puppet, puppet.transform, Vector3.zero);
        GameObject lArm = Bone("LArm", puppet, body.transform, new Vector3(-0.5f, 0f, 0f));
        GameObject rArm = Bone("RArm", puppet, body.transform, new Vector3(0.5f, 0f, 0f));

        RobotCharacter robot = root.AddComponent<RobotCharacter>();
        robot.m_IsPlayer = isPlayer;
        robot.m_TeamIndex = isPlayer ? 0 : 1;
        robot.m_PuppetMaster = puppet;
        robot.m_Mesh = mesh;
        robot.m_CoreMesh = Make("CoreMesh", mesh.transform, Vector3.zero);
        robot.m_Animator = mesh.GetComponent<Animator>();
        robot.m_NameText = Make("NameText", root.transform, Vector3.zero, typeof(TextMeshPro)).GetComponent<TextMeshPro>();
        // The name over the robot trails its body.
        robot.m_NameText.gameObject.AddComponent<FollowDamping>().m_FollowTarget = mesh;
        robot.m_NameTextTop = Make("NameTextTop", root.transform, Vector3.zero, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        robot.m_HPBar = Bar("HPBar", root.transform);
        robot.m_BoosterBar = Bar("BoosterBar", root.transform);
        robot.m_HeadJoint = Bone("Head", puppet, body.transform, new Vector3(0f, 0.5f, 0f));
        robot.m_BodyJoint = body;
        robot.m_LArmJoint = lArm;
        robot.m_RArmJoint = rArm;
        robot.m_LWeapon = Make("LWeaponMount", lArm.transform, Vector3.zero);
        robot.m_RWeapon = Make("RWeaponMount", rArm.transform, Vector3.zero);
        robot.m_LShoulderWeapon = Make("LShoulderWeaponMount", body.transform, new Vector3(-0.3f, 0.3f, 0f));
        robot.m_RShoulderWeapon = Make("RShoulderWeaponMount", body.transform, new Vector3(0.3f, 0.3f, 0f));
        // As the engine's serializer leaves it: every part of the inspector's machine is an empty part.
        robot.m_Machine.CreateEmptyParts();

        robot.m_Movement = mesh.AddComponent<CharacterMovement>();
        robot.m_Movement.m_IsAI = !isPlayer;
        robot.m_Movement.m_RobotCharacter = robot;
        robot.m_Movement.m_BoostFX = Make("BoostFX", mesh.transform, Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

        // The body's part rigs, which take the meshes of the robot's core, head, arm and leg.
        Scenes.PartRigs(mesh.transform);
        robot.m_RobotRigMeshSetup = mesh.AddComponent<RobotRigSetup>();
        robot.m_RobotRigMeshSetup.m_RobotCharacter = robot;
        robot.m_RobotRigMeshSetup.m_PelvisBoosterFX = Make("PelvisBoosterFX", mesh.transform, Vector3.zero);
        robot.m_RobotRigMeshSetup.m_ObjectsBindedWithCore = new List<GameObject>();

        root.SetActive(true);
        return robot;
    }

    /// <summary>
    /// A ragdoll bone: a collider on the hurt-box layer, and a joint that the puppet's muscle holds.
    /// </summary>
    static GameObject Bone(string name, PuppetMaster puppet, Transform parent, Vector3 localPosition)
    {
        GameObject bone = Make(name, parent, localPosition, typeof(Collider), typeof(ConfigurableJoint));
        bone.layer = 10;
        bone.GetComponent<Collider>().extents = new Vector3(0.25f, 0.25f, 0.25f);
        JointBreakBroadcaster broadcaster = bone.AddComponent<JointBreakBroadcaster>();
        broadcaster.puppetMaster = puppet;
        broadcaster.muscleIndex = puppet.muscles.Length;
        Muscle muscle = new Muscle { joint = bone.GetComponent<ConfigurableJoint>() };
        puppet.muscles = new List<Muscle>(puppet.muscles) { muscle }.ToArray();
        return bone;
    }

    static HPBar Bar(string name, Transform parent)
    {
        HPBar bar = Make(name, parent, Vector3.zero).AddComponent<HPBar>();
        bar.m_HPBar_Top = Make("Top", bar.transform, Vector3.zero, typeof(Image)).GetComponent<Image>();
        bar.m_HPBar_Delay = Make("Delay", bar.transform, Vector3.zero, typeof(Image)).GetComponent<Image>();
        bar.m_HPBar_HealMax = Make("HealMax", bar.transform, Vector3.zero, typeof(Image)).GetComponent<Image>();
        bar.m_HPText = Make("HPText", bar.transform, Vector3.zero, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        bar.m_AtkText = Make("AtkText", bar.transform, Vector3.zero, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        return bar;
    }

    /// <summary>
    /// A blade at the arena's edge whose right axis points to the middle.
    /// </summary>
    static TimeUpSawBlade SawBlade(string name, float x, float yaw)
    {
        return EngineHost.Spawn<TimeUpSawBlade>(name, blade =>
        {
            blade.transform.position = new Vector3(x, 1f, 0f);
            blade.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
            blade.m_HitFX = new GameObject(name + "HitFX");
            // The arena's wall on the blade's side, which turns a robot back ("Wall" on the left,
            // "WallR" on the right) and moves in with the blade at time up.
            Collider wall = Make(name + "Wall", null, new Vector3(x, 1f, 0f), typeof(Collider)).GetComponent<Collider>();
            wall.tag = x < 0f ? "Wall" : "WallR";
            wall.isTrigger = true;
            wall.extents = new Vector3(0.5f, 5f, 5f);
            blade.m_Wall = wall.gameObject;
            Make("Blade", blade.transform, Vector3.zero, typeof(RotateArm));
            blade.m_PlayerRobot = Player;
            blade.m_EnemyRobot = Enemy;
            blade.m_PlayerRobotTag = PlayerTag;
            blade.m_EnemyRobotTag = EnemyTag;
        });
    }

    /// <summary>
    /// A prefab kept in the scene: an inactive object that the pool copies.
    /// </summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        foreach (Type component in components)
        {
            prefab.AddComponent(component);
        }
        return prefab;
    }

    static TextMeshProUGUI Text(string name)
    {
        return new GameObject(name, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
    }

    public static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }
}
