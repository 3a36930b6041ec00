/*
 * Payload classes for events passed through CEventManager, each deriving from CEvent. Listeners
 * subscribe by concrete type, as CGameManager does with AddListener<CEventPlayer_ChangeScene>, so
 * the class name identifies the event and any properties carry its data. Every property has a
 * private setter and is filled only in the constructor, so an event's data cannot change after it
 * is created and queued. Classes with empty constructors carry no data; the type alone tells
 * listeners what happened.
 */
using System.Collections.Generic;
using UnityEngine;
using static CGloablDelegate;

public class CEventPlayer_ZoomCamera : CEvent
{
    /// <summary>
    /// Set once from the constructor argument; the value is not clamped or checked here.
    /// </summary>
    public float m_ZoomAmount { get; private set; }

    public CEventPlayer_ZoomCamera(float ZoomAmount)
    {
        m_ZoomAmount = ZoomAmount;
    }
}


public class CEventPlayer_PlayerQuiting : CEvent
{
    public CEventPlayer_PlayerQuiting()
    {
    }
}

/// <summary>
/// Carries the requested pause state, so one event type serves both pausing and resuming.
/// </summary>
public class CEventPlayer_SetGamePaused : CEvent
{
    public bool m_IsPaused { get; private set; }

    public CEventPlayer_SetGamePaused(bool isPaused)
    {
        m_IsPaused = isPaused;
    }
}
public class CEventPlayer_TutorialFinished : CEvent
{
    /// <summary>
    /// Both true and false are sent through this one type, so listeners must read the flag instead
    /// of treating the event itself as completion.
    /// </summary>
    public bool m_IsFinished { get; private set; }

    public CEventPlayer_TutorialFinished(bool isFinished)
    {
        m_IsFinished = isFinished;
    }
}
public class CEventPlayer_CanBoost : CEvent
{
    /// <summary>
    /// Passed straight through from the sender; a false value uses the same event type as true.
    /// </summary>
    public bool m_CanBoost { get; private set; }

    public CEventPlayer_CanBoost(bool CanBoost)
    {
        m_CanBoost = CanBoost;
    }
}

public class CEventPlayer_SawbladeActivated : CEvent
{
    public CEventPlayer_SawbladeActivated()
    {
    }
}
public class CEventPlayer_RobotDestroyed : CEvent
{
    /// <summary>
    /// Stores a reference to the GameObject passed in, not a copy, so listeners receive the scene
    /// object itself.
    /// </summary>
    public GameObject m_Character { get; private set; }

    public CEventPlayer_RobotDestroyed(GameObject character)
    {
        m_Character = character;
    }
}
public class CEventPlayer_ChampionshipTimeReachedNextRound : CEvent
{
    public CEventPlayer_ChampionshipTimeReachedNextRound()
    {
    }
}
public class CEventPlayer_ChampionshipInstantWin : CEvent
{
    public CEventPlayer_ChampionshipInstantWin()
    {
    }
}
public class CEventPlayer_RefreshChampionshipUI : CEvent
{
    public CEventPlayer_RefreshChampionshipUI()
    {
    }
}
public class CEventPlayer_ResetChampiopnshipData : CEvent
{
    public CEventPlayer_ResetChampiopnshipData()
    {
    }
}
public class CEventPlayer_PlayerRankUpTier : CEvent
{
    public CEventPlayer_PlayerRankUpTier()
    {
    }
}
public class CEventPlayer_PlayerWin : CEvent
{
    public CEventPlayer_PlayerWin()
    {
    }
}
public class CEventPlayer_PlayerLose : CEvent
{
    public CEventPlayer_PlayerLose()
    {
    }
}
public class CEventPlayer_CharacterWin : CEvent
{
    /// <summary>
    /// Like CEventPlayer_RobotDestroyed, this holds a reference to the sender's GameObject rather
    /// than a copy.
    /// </summary>
    public GameObject m_Character { get; private set; }

    public CEventPlayer_CharacterWin(GameObject character)
    {
        m_Character = character;
    }
}
public class CEventPlayer_PlayerGameStarted : CEvent
{
    public CEventPlayer_PlayerGameStarted()
    {
    }
}

public class CEventPlayer_PlayerGameEnded : CEvent
{
    public CEventPlayer_PlayerGameEnded()
    {
    }
}

public class CEventPlayer_RestartGameScene : CEvent
{
    public CEventPlayer_RestartGameScene()
    {
    }
}
public class CEventPlayer_OpenButtonScreen : CEvent
{
    public CEventPlayer_OpenButtonScreen()
    {
    }
}

public class CEventPlayer_AddCoin : CEvent
{
    /// <summary>
    /// Stored as given, with no sign or range check, so a negative amount reaches listeners
    /// unchanged.
    /// </summary>
    public int m_CoinValue { get; private set; }

    public CEventPlayer_AddCoin(int coinValue)
    {
        m_CoinValue = coinValue;
    }
}
public class CEventPlayer_SetCoin : CEvent
{
    /// <summary>
    /// Same int payload as CEventPlayer_AddCoin; the event type alone tells listeners how to apply
    /// the value.
    /// </summary>
    public int m_CoinValue { get; private set; }

    public CEventPlayer_SetCoin(int coinValue)
    {
        m_CoinValue = coinValue;
    }
}

public class CEventPlayer_NotEnoughCoin : CEvent
{
    public CEventPlayer_NotEnoughCoin()
    {
    }
}

public class CEventPlayer_NoCoreEquipped : CEvent
{
    public CEventPlayer_NoCoreEquipped()
    {
    }
}


public class CEventPlayer_AddGem : CEvent
{
    /// <summary>
    /// Stored as given, with no sign or range check, so a negative amount reaches listeners
    /// unchanged.
    /// </summary>
    public int m_GemValue { get; private set; }

    public CEventPlayer_AddGem(int gemValue)
    {
        m_GemValue = gemValue;
    }
}
public class CEventPlayer_SetGem : CEvent
{
    /// <summary>
    /// Same int payload as CEventPlayer_AddGem; the event type alone tells listeners how to apply
    /// the value.
    /// </summary>
    public int m_GemValue { get; private set; }

    public CEventPlayer_SetGem(int gemValue)
    {
        m_GemValue = gemValue;
    }
}
public class CEventPlayer_UseUnlockCrateScreenFeature : CEvent
{
    /// <summary>
    /// Carries one EScreenFeature value chosen by the sender.
    /// </summary>
    public EScreenFeature m_ScreenFeature { get; private set; }

    public CEventPlayer_UseUnlockCrateScreenFeature(EScreenFeature screenFeature)
    {
        m_ScreenFeature = screenFeature;
    }
}
public class CEventPlayer_OpenNotEnoughGemScreen : CEvent
{
    public CEventPlayer_OpenNotEnoughGemScreen()
    {
    }
}

public class CEventPlayer_TierMoreThanServer : CEvent
{
    public CEventPlayer_TierMoreThanServer()
    {
    }
}

public class CEventPlayer_LevelUp : CEvent
{
    /// <summary>
    /// Plain int with no bounds check; any level rules belong to the listener.
    /// </summary>
    public int m_CurrentLevel { get; private set; }

    public CEventPlayer_LevelUp(int currentLevel)
    {
        m_CurrentLevel = currentLevel;
    }
}

public class CEventPlayer_AddCrateBox : CEvent
{
    /// <summary>
    /// An int index with no range check here, so bounds are left to whoever handles the event.
    /// </summary>
    public int m_CrateTypeIndex { get; private set; }

    public CEventPlayer_AddCrateBox(int crateTypeIndex)
    {
        m_CrateTypeIndex = crateTypeIndex;
    }
}
public class CEventPlayer_OpenCrateBox : CEvent
{
    public bool m_UnlockWithGem { get; private set; }
    public int m_CrateType { get; private set; }

    /// <summary>
    /// Both parameters are optional: new CEventPlayer_OpenCrateBox() yields m_UnlockWithGem false
    /// and m_CrateType 0, and passing only true keeps m_CrateType at 0.
    /// </summary>
    public CEventPlayer_OpenCrateBox(bool UnlockWithGem = false, int CrateType = 0)
    {
        m_UnlockWithGem = UnlockWithGem;
        m_CrateType = CrateType;
    }
}

public class CEventPlayer_OnAddCrateBox : CEvent
{
    public CEventPlayer_OnAddCrateBox()
    {
    }
}
public class CEventPlayer_OnBuyCrateBoxWithCoins : CEvent
{
    public CEventPlayer_OnBuyCrateBoxWithCoins()
    {
    }
}
public class CEventPlayer_OnOpenCrateBoxCoinShopScreen : CEvent
{
    public CEventPlayer_OnOpenCrateBoxCoinShopScreen()
    {
    }
}

public class CEventPlayer_BoostBackward : CEvent
{
    public CEventPlayer_BoostBackward()
    {
    }
}
public class CEventPlayer_BoostForward : CEvent
{
    public CEventPlayer_BoostForward()
    {
    }
}
public class CEventPlayer_BoostUpward : CEvent
{
    public CEventPlayer_BoostUpward()
    {
    }
}
public class CEventPlayer_OpenShopScreen : CEvent
{
    public CEventPlayer_OpenShopScreen()
    {
    }
}
public class CEventPlayer_FinishedGetCrateItem : CEvent
{
    public CEventPlayer_FinishedGetCrateItem()
    {
    }
}
public class CEventPlayer_OpenShopButtonUI : CEvent
{
    /// <summary>
    /// Int index passed through unchanged; nothing here bounds it.
    /// </summary>
    public int m_Index { get; private set; }

    public CEventPlayer_OpenShopButtonUI(int Index)
    {
        m_Index = Index;
    }
}


public class CEventPlayer_OnFuseParts : CEvent
{
    /// <summary>
    /// The flag is stored exactly as given; this class attaches no meaning to it.
    /// </summary>
    public bool m_IsRecurringUser { get; private set; }

    public CEventPlayer_OnFuseParts(bool IsRecurringUser)
    {
        m_IsRecurringUser = IsRecurringUser;
    }
}
public class CEventPlayer_ChangeScene : CEvent
{
    /// <summary>
    /// CGameManager turns this value into a string with ToString and loads the scene by that name
    /// after a one-second delay, so each ELevelName member name must match a scene name. Requests
    /// that arrive within the first half second of scene time are ignored there.
    /// </summary>
    public ELevelName m_SceneName { get; private set; }

    public CEventPlayer_ChangeScene(ELevelName SceneName)
    {
        m_SceneName = SceneName;
    }
}
public class CEventPlayer_GameDataFinishLoaded : CEvent
{
    /// <summary>
    /// Queued by CGameManager about 0.1 seconds after save data has been loaded or created, so
    /// listeners can rely on CPlayerData being set up when it arrives.
    /// </summary>
    public CEventPlayer_GameDataFinishLoaded()
    {
    }
}
public class CEventPlayer_AudioFinishRecorded : CEvent
{
    public CEventPlayer_AudioFinishRecorded()
    {
    }
}
public class CEventPlayer_FinishedWatchAd : CEvent
{
    /// <summary>
    /// Int index supplied by the sender; it is not checked here.
    /// </summary>
    public int m_AdIndex { get; private set; }

    public CEventPlayer_FinishedWatchAd(int AdIndex)
    {
        m_AdIndex = AdIndex;
    }
}
public class CEventPlayer_UpdateText : CEvent
{
    /// <summary>
    /// Pairs a text category with its string so a single event type can update different text
    /// fields.
    /// </summary>
    public ETextType m_TextType { get; private set; }
    public string m_Text { get; private set; }

    public CEventPlayer_UpdateText(ETextType textType, string text)
    {
        m_TextType = textType;
        m_Text = text;
    }
}
public class CEventPlayer_TouchScreen : CEvent
{
    public CEventPlayer_TouchScreen()
    {
    }
}
public class CEventPlayer_TouchReleased : CEvent
{
    /// <summary>
    /// Holds the Vector3 given at release time; Vector3 is a struct, so the event keeps its own
    /// copy of the value.
    /// </summary>
    public Vector3 m_ReleaseVector { get; private set; }

    public CEventPlayer_TouchReleased(Vector3 releaseVector)
    {
        m_ReleaseVector = releaseVector;
    }
}
public class CEventPlayer_SetMainMenuCameraPosOffset : CEvent
{
    /// <summary>
    /// A Vector3 struct value, copied into the event when it is constructed.
    /// </summary>
    public Vector3 m_PosOffset { get; private set; }

    public CEventPlayer_SetMainMenuCameraPosOffset(Vector3 PosOffset)
    {
        m_PosOffset = PosOffset;
    }
}

public class CEventPlayer_WaitForKeyboardInput : CEvent
{
    /// <summary>
    /// The string is stored as passed in, without trimming or length limits.
    /// </summary>
    public string m_Text { get; private set; }

    public CEventPlayer_WaitForKeyboardInput(string Text)
    {
        m_Text = Text;
    }
}

public class CEventPlayer_ShakeCamera : CEvent
{
    /// <summary>
    /// Duration stored as given; nothing here rejects zero or negative values.
    /// </summary>
    public float m_ShakeDuration { get; private set; }

    public CEventPlayer_ShakeCamera(float shakeDuration)
    {
        m_ShakeDuration = shakeDuration;
    }
}
public class CEventPlayer_VolumeChanged : CEvent
{
    public CEventPlayer_VolumeChanged()
    {
    }
}
public class CEventPlayer_EvaluateNoUIMode : CEvent
{
    public CEventPlayer_EvaluateNoUIMode()
    {
    }
}
public class CEventPlayer_UpdatePlayerHP : CEvent
{
    /// <summary>
    /// All three values are set in one constructor, so listeners get them together in one event; no
    /// relation among them is enforced here.
    /// </summary>
    public float m_HP { get; private set; }
    public float m_HPMax { get; private set; }
    public float m_HPHealMax { get; private set; }

    public CEventPlayer_UpdatePlayerHP(float hp, float hPMax, float hpHealMax)
    {
        m_HP = hp;
        m_HPMax = hPMax;
        m_HPHealMax = hpHealMax;
    }
}
public class CEventPlayer_OpenedScreen : CEvent
{
    /// <summary>
    /// Names the screen that was opened, as an EScreen value.
    /// </summary>
    public EScreen m_ScreenOpened { get; private set; }

    public CEventPlayer_OpenedScreen(EScreen ScreenOpened)
    {
        m_ScreenOpened = ScreenOpened;
    }
}
public class CEventPlayer_ActivateInkBrush : CEvent
{
    public bool m_IsActivate { get; private set; }

    public CEventPlayer_ActivateInkBrush(bool isActivate)
    {
        m_IsActivate = isActivate;
    }
}
public class CEventPlayer_AddInventoryWeaponUI : CEvent
{
    /// <summary>
    /// Carries the part data exactly as the sender built it.
    /// </summary>
    public BasePartDataStruct m_InventoryPartData { get; private set; }

    public CEventPlayer_AddInventoryWeaponUI(BasePartDataStruct InventoryPartData)
    {
        m_InventoryPartData = InventoryPartData;
    }
}
public class CEventUI_OpenWeaponGainedUI : CEvent
{
    /// <summary>
    /// Stores the caller's list reference, not a copy, so changes made to that list after queuing
    /// are visible to listeners.
    /// </summary>
    public List<BasePartDataStruct> m_PartGainList { get; private set; }
    public ECrateType m_CrateType { get; private set; }
    public int m_CoinAmountGained { get; private set; }
    public int m_GemAmountGained { get; private set; }

    public CEventUI_OpenWeaponGainedUI(List<BasePartDataStruct> PartGainList, ECrateType CrateType, int CoinAmountGained, int GemAmountGained)
    {
        m_PartGainList = PartGainList;
        m_CrateType = CrateType;
        m_CoinAmountGained = CoinAmountGained;
        m_GemAmountGained = GemAmountGained;
    }
}
public class CEventUI_TagTeamMatchesOver : CEvent
{
    /// <summary>
    /// Int rank passed through as given.
    /// </summary>
    public int m_PlayerRank { get; private set; }

    public CEventUI_TagTeamMatchesOver(int playerRank)
    {
        m_PlayerRank = playerRank;
    }
}
public class CEventPlayer_OnEquipPart : CEvent
{
    public BasePartDataStruct m_PartData { get; private set; }

    public CEventPlayer_OnEquipPart(BasePartDataStruct partData)
    {
        m_PartData = partData;
    }
}
public class CEventUI_RenameRobot : CEvent
{
    /// <summary>
    /// The new name is stored as given; nothing here checks it for length or content.
    /// </summary>
    public string m_Name { get; private set; }

    public CEventUI_RenameRobot(string Name)
    {
        m_Name = Name;
    }
}
public class CEventUI_RenameTagTeamName : CEvent
{
    /// <summary>
    /// The new name is stored as given; nothing here checks it for length or content.
    /// </summary>
    public string m_Name { get; private set; }

    public CEventUI_RenameTagTeamName(string Name)
    {
        m_Name = Name;
    }
}
public class CEventUI_SwapMachine : CEvent
{
    public CEventUI_SwapMachine()
    {
    }
}
public class CEventUI_OpenDefendedCountScreen : CEvent
{
    /// <summary>
    /// Int count passed through unchanged.
    /// </summary>
    public int m_DefendCount { get; private set; }

    public CEventUI_OpenDefendedCountScreen(int DefendCount)
    {
        m_DefendCount = DefendCount;
    }
}
