/*
 * Drives a step-by-step onboarding flow over the main menu, inventory, shop, crate and
 * championship screens. m_CurrentTutorialIndex runs from 0 to m_MaxTutorialIndex (17). Button
 * handlers and game-event listeners each propose the next step through SetTutorialIndex, which
 * accepts only current plus one, so out-of-order or repeated triggers are ignored.
 * EvaluateTutorial then puts the UI into the state for the current step, mostly by showing the
 * screen group with the same list position and by enabling only the inventory controls that step
 * needs. Some steps are saved to CPlayerData.m_TutorialIndex so they survive restarts. Init, run
 * when PlayFab data finishes loading, resumes from that saved step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour 
{
	public MainMenuMasterUI m_MainMenuUI;
	public InventoryMainUI m_InventoryScreen;
	public Shop_UI m_ShopScreen;
	public ChampionshipScreen_UI m_ChampionshipScreen;

	/// <summary>
	/// Tutorial overlays indexed by step number: ShowScreenGroup(n) shows element n, so the list
	/// needs an entry for each step from 0 to 16.
	/// </summary>
	public List<GameObject> m_ScreenGroup;
	public GameObject m_DragHeadArmLegGroup;
	public GameObject m_DragWeaponGroup;
	public GameObject m_DragChipGroup;
	public GameObject m_EquipHeadArmLegGroup;
	public GameObject m_EquipWeaponGroup;
	public GameObject m_EquipChipGroup;

	public GameObject m_TagTeamButton;
	public GameObject m_PVPButton;
	public GameObject m_ShopButton;
	public GameObject m_QuickFightButton;
	public GameObject m_CrateManagerGroup;
	public GameObject m_TournamentButton;

	public GameObject m_TapIndicatorHead;
	public GameObject m_TapIndicatorArm;
	public GameObject m_TapIndicatorLeg;
	public GameObject m_TapIndicatorChip;

	public TutorialGroup m_CrateTutorialGroup;
	public TutorialGroup m_TuningTutorialGroup;

	/// <summary>
	/// Final step: reaching it ends the tutorial, and any value above it makes EvaluateTutorial
	/// deactivate this object.
	/// </summary>
	private int m_MaxTutorialIndex = 17;
	private int m_CurrentTutorialIndex;

	/// <summary>
	/// Set one by one while at step 3; the advance to step 4 happens only when all three are true.
	/// </summary>
	private bool m_HasEquippedHead;
	private bool m_HasEquippedArm;
	private bool m_HasEquippedLeg;

	public Button m_HeadButton;
	public Button m_CoreButton;
	public Button m_ArmButton;
	public Button m_LegButton;
	public Button m_WeaponButton;
	public Button m_ChipButton;
	public Button m_TestRunButton;
	public Button m_BackToMainMenuButton;
	public Button m_SortButton;
	public Image m_ChipSlotImage;



	#region Wait for enforcing start tutorial

	/// <summary>
	/// Takes the saved step only if it is ahead of the in-memory one, so this never moves the
	/// tutorial backwards. At 17 or beyond, it queues the finished event, marks the player data and
	/// turns the object off, which also unregisters the listeners in OnDisable.
	/// </summary>
	public void Init()
	{
		if (CPlayerData.m_TutorialIndex > m_CurrentTutorialIndex)
		{
			m_CurrentTutorialIndex = CPlayerData.m_TutorialIndex;
		}

		if (m_CurrentTutorialIndex >= m_MaxTutorialIndex)
		{
			CEventManager.QueueEvent(new CEventPlayer_TutorialFinished(true));
			CPlayerData.m_HasFinishedTutorial = true;
			this.gameObject.SetActive(false);
		}

		print(CPlayerData.m_HasFinishedTutorial);
		print(m_CurrentTutorialIndex);
		if (CPlayerData.m_HasFinishedTutorial || m_CurrentTutorialIndex >= m_MaxTutorialIndex)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			// Steps 0 to 6 cover equipping a robot. Before those, each part slot is passed null
			// after a short delay.
			if (m_CurrentTutorialIndex < 7)
			{
				StartCoroutine(DelayRemoveRobotPart());
			}

			if (m_CurrentTutorialIndex <= 11)
			{
				print(GameInstance.m_ChampionshipRoundsPlayed);

				// Rounds played at step 11 or earlier skip straight to the championship part. The
				// index is first forced to 13, because SetTutorialIndex accepts only current plus
				// one. For example, with the index at 13, SetTutorialIndex(14, true) sets 14 and
				// saves 14.
				if (GameInstance.m_ChampionshipRoundsPlayed > 0)
				{
					GameInstance.m_ChampionshipRoundsPlayed = 0;
					m_CurrentTutorialIndex = 13;
					SetTutorialIndex(14, true);
				}
			}

			EvaluateTutorial();
		}
	}


	/// <summary>
	/// Waits 0.2 seconds, then calls each InventoryBase equip method shown here with null: core,
	/// head, arm, leg, both weapons and chip.
	/// </summary>
	private IEnumerator DelayRemoveRobotPart()
	{
		yield return new WaitForSeconds(0.2f);

		InventoryBase.Equip_Core(null, false);
		InventoryBase.Equip_Head(null, false);
		InventoryBase.Equip_Arm(null, false);
		InventoryBase.Equip_Leg(null, false);
		InventoryBase.Equip_LWeapon(null, false);
		InventoryBase.Equip_RWeapon(null, false);
		InventoryBase.Equip_Chip(null, false);
	}


	/// <summary>
	/// The single gate for progress. For example, with the current step at 3, index 4 is accepted
	/// and index 5 is ignored, and a repeated 4 is ignored once the step is 4. Only calls with
	/// updatePlayerData true write the saved step.
	/// </summary>
	private void SetTutorialIndex(int index, bool updatePlayerData = false)
	{
		if (m_CurrentTutorialIndex != index - 1)
		{
			return;
		}

		m_CurrentTutorialIndex = index;

		if (updatePlayerData == true)
		{
			CPlayerData.m_TutorialIndex = index;
		}
	}


	public void HideAllScreenGroup()
	{
		for (int i = 0; i < m_ScreenGroup.Count; i++)
		{
			m_ScreenGroup[i].SetActive(false);
		}
	}


	/// <summary>
	/// With a delay, the previous overlay stays visible until the coroutine swaps it. The coroutine
	/// is bound to this MonoBehaviour, so deactivating the object before it fires cancels the swap.
	/// </summary>
	private void ShowScreenGroup(int index, float delayTime = 0f)
	{
		print("Show tutorial index : "+index);

		if (delayTime > 0f)
		{
			StartCoroutine(DelayShowScreenGroup(index, delayTime));
		}
		else
		{
			HideAllScreenGroup();
			m_ScreenGroup[index].SetActive(true);
		}
	}


	private IEnumerator DelayShowInventoryMain(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		m_InventoryScreen.GoToInventoryGroup(0);
	}


	private IEnumerator DelayShowScreenGroup(int index, float delayTime)	
	{
		yield return new WaitForSeconds(delayTime);
		HideAllScreenGroup();
		m_ScreenGroup[index].SetActive(true);
	}


	/// <summary>
	/// Turning off a Button component stops it from reacting to clicks while it stays visible.
	/// raycastTarget false makes the chip slot image ignore pointer input. Callers disable
	/// everything and then re-enable only the control the current step needs.
	/// </summary>
	private void SetEnableAllInventoryButton(bool enable = true)
	{
		m_HeadButton.enabled = enable;
		m_CoreButton.enabled = enable;
		m_ArmButton.enabled = enable;
		m_LegButton.enabled = enable;
		m_WeaponButton.enabled = enable;
		m_ChipButton.enabled = enable;
		m_BackToMainMenuButton.enabled = enable;
		m_SortButton.enabled = enable;
		m_ChipSlotImage.raycastTarget = enable;

		m_TestRunButton.enabled = enable;
	}


	/// <summary>
	/// Swaps the equipped-parts display for the drag area. BackToMainInventory(true) swaps these
	/// back.
	/// </summary>
	public void GoToHeadArmLegScreen()
	{
		m_DragHeadArmLegGroup.SetActive(true);
		m_EquipHeadArmLegGroup.SetActive(false);
	}


	public void GoToWeaponScreen()
	{
		m_DragWeaponGroup.SetActive(true);
		m_EquipWeaponGroup.SetActive(false);
	}


	public void GoToChipScreen()
	{
		m_DragChipGroup.SetActive(true);
		m_EquipChipGroup.SetActive(false);
	}


	/// <summary>
	/// Without the flag, only the inventory page changes. With it, all three drag groups revert to
	/// their equipped displays. Each equip handler passes true, so the next part screen opens in
	/// its default state.
	/// </summary>
	public void BackToMainInventory(bool resetDragDisplayGroup = false)
	{
		m_InventoryScreen.GoToInventoryGroup(0);

		if (resetDragDisplayGroup)
		{
			//Reset back to disply robot group
			m_DragHeadArmLegGroup.SetActive(false);
			m_EquipHeadArmLegGroup.SetActive(true);

			m_DragWeaponGroup.SetActive(false);
			m_EquipWeaponGroup.SetActive(true);

			m_DragChipGroup.SetActive(false);
			m_EquipChipGroup.SetActive(true);
		}
	}


	#endregion



	#region  button event


	/// <summary>
	/// Step 0 moves to 1. From any other step, this tries step 12, which is accepted only after
	/// step 11, and rewinds the tuning walkthrough to its first page.
	/// </summary>
	public void GoToInventoryScreen()
	{
		print("GoToInventoryGroup");

		if (m_CurrentTutorialIndex == 0)
		{
			SetTutorialIndex(1, false);
		}
		else
		{
			SetTutorialIndex(12, false);
			m_TuningTutorialGroup.GoTo(0);
		}

		EvaluateTutorial();
	}


	public void GoToCoreScreen()
	{
		print("GoToCoreScreen");
		SetTutorialIndex(2, false);
		EvaluateTutorial();
	}


	public void DragCoreToMiddleArea()
	{
		print("DragCoreToMiddleArea");
		SetTutorialIndex(3, false);
		EvaluateTutorial();
	}


	public void EquippedHeadArmLeg()
	{
		print("EquippedHeadArmLeg");
		SetTutorialIndex(4, false);
		EvaluateTutorial();
	}


	public void EquippedWeapon()
	{
		print("EquippedWeapon");
		SetTutorialIndex(5, false);
		EvaluateTutorial();
	}


	public void EquippedChip()
	{
		print("EquippedChip");
		SetTutorialIndex(6, false);
		EvaluateTutorial();
	}


	/// <summary>
	/// Past step 11 this only pages the tuning walkthrough. Otherwise it tries to save step 7,
	/// which is accepted only from 6. This method does not call EvaluateTutorial itself.
	/// </summary>
	public void ExitInventoryScreen()
	{
		print("ExitInventoryScreen");

		if (m_CurrentTutorialIndex > 11)
		{
			m_TuningTutorialGroup.GoNext();
		}
		else
		{
			SetTutorialIndex(7, true);
		}
	}


	public void WinThreeTimes()
	{
		print("WinThreeTimes");
		SetTutorialIndex(8, true);
		EvaluateTutorial();
	}


	/// <summary>
	/// The first crate, below step 10, leads to step 9. After the shop visit it leads to step 11,
	/// which is saved so the crate reward is not replayed.
	/// </summary>
	public void OpenCrate()
	{
		if (m_CurrentTutorialIndex < 10)
		{
			print("OpenCrate1");
			SetTutorialIndex(9, true);
		}
		else
		{
			print("OpenCrate2");
			SetTutorialIndex(11, true);
			EvaluateTutorial();
		}

		EvaluateTutorial();
	}


	public void GoToShop()
	{
		print("GoToShop");
		SetTutorialIndex(10, false);
		EvaluateTutorial();
	}


	public void OpenedFreeCrateBox()
	{
		print("OpenedFreeCrateBox");
		SetTutorialIndex(11, true);
		EvaluateTutorial();
	}


	/// <summary>
	/// The guard keeps later visits to the championship screen from re-running this step once the
	/// tutorial is past 12.
	/// </summary>
	private void OpenedChampionshipScreen()
	{
		if (m_CurrentTutorialIndex <= 12)
		{
			print("Opened Championship Screen");
			SetTutorialIndex(13, false);
			EvaluateTutorial();
		}
	}


	private void OpenedChampionTierMapScreen()
	{
		print("OpenedChampionTierMapScreen");
		SetTutorialIndex(15, false);
		EvaluateTutorial();
	}


	public void FinishedTierMapScreenTutorial()
	{
		print("FinishedTierMapScreenTutorial");
		SetTutorialIndex(16, false);
		EvaluateTutorial();
	}


	/// <summary>
	/// Completes the tutorial only from step 16, because SetTutorialIndex needs index - 1 to be
	/// current. The step is saved.
	/// </summary>
	public void EndTutorial()
	{
		print("EndTutorial");
		SetTutorialIndex(m_MaxTutorialIndex, true);
		EvaluateTutorial();
	}

	#endregion


	#region Tutorial 

	/// <summary>
	/// Applies the UI state for the current step. It is called after every advance attempt, even a
	/// rejected one, so an ignored trigger just reapplies the current step's state.
	/// </summary>
	private void EvaluateTutorial()
	{
		if (m_CurrentTutorialIndex > m_MaxTutorialIndex)
		{
			this.gameObject.SetActive(false);
			return;
		}

		// Step 0 hides the main menu feature buttons, closes the menu, and shows the first overlay
		// after 0.1 seconds.
		if (m_CurrentTutorialIndex == 0)
		{
			m_TagTeamButton.SetActive(false);
			m_PVPButton.SetActive(false);
			m_ShopButton.SetActive(false);
			m_QuickFightButton.SetActive(false);
			m_CrateManagerGroup.SetActive(false);
			m_TournamentButton.SetActive(false);

			m_MainMenuUI.CloseScreen();
			ShowScreenGroup(0, 0.1f);
		}
		else if (m_CurrentTutorialIndex == 1)
		{
			ShowScreenGroup(1, 0f);
			SetEnableAllInventoryButton(false);
			m_CoreButton.enabled = true;
		}
		else if (m_CurrentTutorialIndex == 2)
		{
			ShowScreenGroup(2, 0f);
		}
		else if (m_CurrentTutorialIndex == 3)
		{
			ShowScreenGroup(3, 0f);
			BackToMainInventory();
			SetEnableAllInventoryButton(false);
			m_HeadButton.enabled = true;
			m_ArmButton.enabled = true;
			m_LegButton.enabled = true;
		}
		else if (m_CurrentTutorialIndex == 4)
		{
			ShowScreenGroup(4, 0f);
			SetEnableAllInventoryButton(false);
			m_WeaponButton.enabled = true;
		}
		else if (m_CurrentTutorialIndex == 5)
		{
			ShowScreenGroup(5, 0f);
			SetEnableAllInventoryButton(false);
			m_ChipSlotImage.raycastTarget = true;
			m_ChipButton.enabled = true;
		}
		else if (m_CurrentTutorialIndex == 6)
		{
			m_TagTeamButton.SetActive(true);
			m_PVPButton.SetActive(true);
			m_ShopButton.SetActive(true);
			m_QuickFightButton.SetActive(true);
			m_CrateManagerGroup.SetActive(true);
			m_TournamentButton.SetActive(true);

			ShowScreenGroup(6, 2f);
			StartCoroutine(DelayShowInventoryMain(2f));

			SetEnableAllInventoryButton(false);
			m_TestRunButton.enabled = true;
		}
		else if (m_CurrentTutorialIndex == 7)
		{
			//Show main menu
			m_MainMenuUI.OpenScreen();
			m_InventoryScreen.CloseScreen();
			HideAllScreenGroup();
			SetEnableAllInventoryButton(true);

			ShowScreenGroup(7, 0f);
		}
		else if (m_CurrentTutorialIndex == 8)
		{
			ShowScreenGroup(8, 0f);
		}
		else if (m_CurrentTutorialIndex == 9)
		{
			ShowScreenGroup(9, 0f);
		}
		else if (m_CurrentTutorialIndex == 10)
		{
			ShowScreenGroup(10, 0f);
		}
		else if (m_CurrentTutorialIndex == 11)
		{
			m_ShopScreen.CloseScreen();
			ShowScreenGroup(11, 0f);
		}
		else if (m_CurrentTutorialIndex == 12)
		{
			ShowScreenGroup(12, 0f);
		}
		else if (m_CurrentTutorialIndex == 13)
		{
			HideAllScreenGroup();
			ShowScreenGroup(13, 0f);
		}
		else if (m_CurrentTutorialIndex == 14)
		{
			m_ChampionshipScreen.OpenScreen(false);
			ShowScreenGroup(14, 0f);
		}
		else if (m_CurrentTutorialIndex == 15)
		{
			ShowScreenGroup(15, 0f);
		}
		else if (m_CurrentTutorialIndex == 16)
		{
			m_ChampionshipScreen.CloseTierMapButton();
			ShowScreenGroup(16, 0f);
		}
		else if (m_CurrentTutorialIndex == m_MaxTutorialIndex)
		{
			HideAllScreenGroup();
			SetTutorialIndex(m_MaxTutorialIndex, true);
			this.gameObject.SetActive(false);
			CEventManager.QueueEvent(new CEventPlayer_TutorialFinished(true));
			CPlayerData.m_HasFinishedTutorial = true;
		}
	}

	#endregion


	#region  Event Listener

	/// <summary>
	/// Listeners are registered only while the object is enabled. Deactivating the object at the
	/// end of the tutorial drops all of them.
	/// </summary>
	private void OnEnable()
	{
		if (Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
			CEventManager.AddListener<CEventPlayer_OnEquipPart>(CPlayer_OnEquipPart);

			CEventManager.AddListener<CEventPlayer_OnAddCrateBox>(CPlayer_OnAddCrateBox);
			CEventManager.AddListener<CEventPlayer_OpenCrateBox>(CPlayer_OnOpenCrateBox);
			CEventManager.AddListener<CEventPlayer_UseUnlockCrateScreenFeature>(CPlayer_OnUseUnlockCrateScreenFeature);
			CEventManager.AddListener<CEventPlayer_FinishedGetCrateItem>(CPlayer_OnFinishedGetCrateItem);
			CEventManager.AddListener<CEventPlayer_OpenedScreen>(CPlayer_OnOpenedScreen);

			CEventManager.AddListener<CFabEvent_FinishPlayfabDataLoading>(OnFinishPlayfabDataLoading);
		}
	}


	private void OnDisable()
	{
		if (Application.isPlaying || Application.isMobilePlatform)
		{
			CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnStartGame);
			CEventManager.RemoveListener<CEventPlayer_OnEquipPart>(CPlayer_OnEquipPart);

			CEventManager.RemoveListener<CEventPlayer_OnAddCrateBox>(CPlayer_OnAddCrateBox);
			CEventManager.RemoveListener<CEventPlayer_OpenCrateBox>(CPlayer_OnOpenCrateBox);
			CEventManager.RemoveListener<CEventPlayer_UseUnlockCrateScreenFeature>(CPlayer_OnUseUnlockCrateScreenFeature);
			CEventManager.RemoveListener<CEventPlayer_FinishedGetCrateItem>(CPlayer_OnFinishedGetCrateItem);
			CEventManager.RemoveListener<CEventPlayer_OpenedScreen>(CPlayer_OnOpenedScreen);

			CEventManager.RemoveListener<CFabEvent_FinishPlayfabDataLoading>(OnFinishPlayfabDataLoading);
		}
	}


	private void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
	{
	}


	/// <summary>
	/// Init runs once PlayFab data is ready, because it reads the saved step and round counts from
	/// that data.
	/// </summary>
	private void OnFinishPlayfabDataLoading(CFabEvent_FinishPlayfabDataLoading evt)
	{
		Init();
	}


	/// <summary>
	/// The first block runs before the step 3 check. For example, equipping a core at step 2 moves
	/// to step 3, and the same event then matches none of the head, arm or leg branches.
	/// </summary>
	private void CPlayer_OnEquipPart(CEventPlayer_OnEquipPart evt)
	{
		if (m_CurrentTutorialIndex < 12)
		{
			if (evt.m_PartData.m_PartType == EPartSlot.Core)
			{
				DragCoreToMiddleArea();
			}
			else if (evt.m_PartData.m_PartType == EPartSlot.Weapon)
			{
				BackToMainInventory(true);
				EquippedWeapon();   
			}
			else if (evt.m_PartData.m_PartType == EPartSlot.Chip)
			{
				m_TapIndicatorChip.SetActive(false);
				EquippedChip();   
			}
		}

		// At step 3, each head, arm or leg equip hides its tap indicator, resets the drag views,
		// and locks that button so it cannot be equipped twice.
		if (m_CurrentTutorialIndex == 3)
		{
			if (evt.m_PartData.m_PartType == EPartSlot.Head)
			{
				m_TapIndicatorHead.SetActive(false);
				BackToMainInventory(true);
				m_HasEquippedHead = true;
				m_HeadButton.enabled = false;
			}
			else if (evt.m_PartData.m_PartType == EPartSlot.Arm)
			{
				m_TapIndicatorArm.SetActive(false);
				BackToMainInventory(true);
				m_HasEquippedArm = true;
				m_ArmButton.enabled = false;
			}
			else if (evt.m_PartData.m_PartType == EPartSlot.Leg)
			{
				m_TapIndicatorLeg.SetActive(false);
				BackToMainInventory(true);
				m_HasEquippedLeg = true;
				m_LegButton.enabled = false;
			}

			if (m_HasEquippedArm && m_HasEquippedHead && m_HasEquippedLeg)
			{
				EquippedHeadArmLeg();
			}
		}
	}


	/// <summary>
	/// Any crate being added tries step 8, which is accepted only from step 7 and is saved.
	/// </summary>
	private void CPlayer_OnAddCrateBox(CEventPlayer_OnAddCrateBox evt)
	{
		WinThreeTimes();
	}


	/// <summary>
	/// Before step 12, a crate being opened tries saved step 9 and hides all overlays, whether or
	/// not the step advanced.
	/// </summary>
	private void CPlayer_OnOpenCrateBox(CEventPlayer_OpenCrateBox evt)
	{
		if (m_CurrentTutorialIndex < 12)
		{
			SetTutorialIndex(9, true);
			HideAllScreenGroup();
		}
	}


	private void CPlayer_OnFinishedGetCrateItem(CEventPlayer_FinishedGetCrateItem evt)
	{
		OpenCrate();
	}


	/// <summary>
	/// Both the screen-open feature and the first main feature advance the crate walkthrough by one
	/// page.
	/// </summary>
	private void CPlayer_OnUseUnlockCrateScreenFeature(CEventPlayer_UseUnlockCrateScreenFeature evt)
	{
		if (evt.m_ScreenFeature == EScreenFeature.OpenScreen)
		{
			m_CrateTutorialGroup.GoNext();
		}
		else if (evt.m_ScreenFeature == EScreenFeature.MainFeature1)
		{
			m_CrateTutorialGroup.GoNext();
		}
	}


	private void CPlayer_OnOpenedScreen(CEventPlayer_OpenedScreen evt)
	{
		if (evt.m_ScreenOpened == EScreen.Championship)
		{
			OpenedChampionshipScreen();
		}
		else if (evt.m_ScreenOpened == EScreen.ChampTierMap)
		{
			OpenedChampionTierMapScreen();
		}

		// From step 12 on, opening any part screen jumps the tuning walkthrough to page 2. The
		// main inventory resets it to page 0.
		if (m_CurrentTutorialIndex >= 12)
		{
			if (evt.m_ScreenOpened == EScreen.InventoryHead)
			{
				m_TuningTutorialGroup.GoTo(2);
			}
			else if (evt.m_ScreenOpened == EScreen.InventoryCore)
			{
				m_TuningTutorialGroup.GoTo(2);
			}
			else if (evt.m_ScreenOpened == EScreen.InventoryArm)
			{
				m_TuningTutorialGroup.GoTo(2);
			}
			else if (evt.m_ScreenOpened == EScreen.InventoryLeg)
			{
				m_TuningTutorialGroup.GoTo(2);
			}
			else if (evt.m_ScreenOpened == EScreen.InventoryWeapon)
			{
				m_TuningTutorialGroup.GoTo(2);
			}
			else if (evt.m_ScreenOpened == EScreen.InventoryChip)
			{
				m_TuningTutorialGroup.GoTo(2);
			}
			else if (evt.m_ScreenOpened == EScreen.Inventory)
			{
				m_TuningTutorialGroup.GoTo(0);
			}
		}
	}

	#endregion
}
