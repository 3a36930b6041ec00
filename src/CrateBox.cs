/*
 * Keeps four crate slots, runs one unlock timer at a time, and turns opened crates into random
 * robot parts. Slot contents are mirrored as ints in CPlayerData.m_CrateIndexList:
 * UpdateCrateListData rewrites that list after each change, and LoadCrate rebuilds the slots from
 * it once game data has loaded. StartUnlockingCrate records which slot is timed and its wait;
 * Update compares CPlayerData.CrateTimePassed with m_CrateWaitTime and shows a countdown until the
 * slot can be opened. OpenCrate reads the slot's type, builds the parts through GetCrateContent,
 * adds each part to InventoryBase, queues a UI event with the parts and coins, and then empties
 * the slot.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CrateBox : MonoBehaviour
{
	/// <summary>
	/// Pads a short serialized list to four None slots, so the fixed 0..3 loops in AddToCrateList
	/// and EvaluateIsCrateSlotFull stay in range. This needs at least four lock images. A list that
	/// already has four or more entries is kept as it is.
	/// </summary>
	private void Awake()
	{
		if (this.m_CrateList.Count < 4)
		{
			this.m_CrateList.Clear();
			for (int i = 0; i < 4; i++)
			{
				this.m_CrateList.Add(ECrateType.None);
				this.m_LockImageList[i].gameObject.SetActive(false);
			}
		}
		// All countdown labels start hidden; EvaluateCrateWaitTime later shows only the timed
		// slot's label.
		this.HideAllTimerText();
	}

	/// <summary>
	/// Runs only while the component is enabled, which LoadCrate and StartUnlockingCrate set from
	/// the timer flag.
	/// </summary>
	private void Update()
	{
		float secondsLeft = (float)(this.m_CrateWaitTime - CPlayerData.CrateTimePassed);
		if (!CPlayerData.m_HasActivatedCrateTimer)
		{
			return;
		}
		// Once the wait is over, every frame marks the timed slot as claimable and replaces its
		// countdown with the open prompt.
		if (secondsLeft < 0f)
		{
			this.m_CanClaimCrate = true;
			this.m_LockImageList[CPlayerData.m_ActivatedCrateIndex].gameObject.SetActive(false);
			this.m_TimerTextList[CPlayerData.m_ActivatedCrateIndex].text = "Tap to Open";
		}
		else
		{
			// Worked example: 7265.5 seconds left gives hours 2, minutes (int)121.09 % 60 = 1,
			// seconds (int)5.5 = 5, shown as "2:01:05".
			int hours = (int)(secondsLeft / 3600f);
			int minutes = (int)(secondsLeft / 60f) % 60;
			// The value is truncated to an int before it is stored in a float, so ToString prints
			// no decimals.
			float seconds = (int)(secondsLeft % 60f);
			string hourText = hours.ToString();
			string minuteText;
			// Minutes and seconds are zero-padded to two digits; hours are not padded.
			if (minutes > 9)
			{
				minuteText = minutes.ToString();
			}
			else
			{
				minuteText = "0" + minutes.ToString();
			}
			string secondText;
			if (seconds > 9f)
			{
				secondText = seconds.ToString();
			}
			else
			{
				secondText = "0" + seconds.ToString();
			}
			this.m_TimerTextList[CPlayerData.m_ActivatedCrateIndex].text = string.Concat(new string[]
			{
				hourText,
				":",
				minuteText,
				":",
				secondText
			});
			// The unlock screen's label always shows the timed slot's countdown, whichever slot
			// that screen was opened for.
			this.m_UnlockScreenTimerText.text = string.Concat(new string[]
			{
				hourText,
				":",
				minuteText,
				":",
				secondText
			});
		}
	}

	/// <summary>
	/// Rebuilds the slots from the saved list when game data finishes loading. It also re-derives
	/// the wait time, the visuals and the enabled state, and then grants any crate earned from
	/// quick fights.
	/// </summary>
	public void LoadCrate()
	{
		print("Load crate");
		if (this.m_CrateList.Count < 4)
		{
			this.m_CrateList.Clear();
			for (int i = 0; i < 4; i++)
			{
				this.m_CrateList.Add(ECrateType.None);
			}
		}
		// Each saved int is cast back to ECrateType. Only occupied slots show a lock icon.
		for (int j = 0; j < CPlayerData.m_CrateIndexList.Count; j++)
		{
			this.m_CrateList[j] = (ECrateType)CPlayerData.m_CrateIndexList[j];
			this.m_LockImageList[j].gameObject.SetActive(false);
			if (this.m_CrateList[j] != ECrateType.None)
			{
				this.m_LockImageList[j].gameObject.SetActive(true);
			}
		}
		// Must come after the slots are filled, because the wait time is chosen from the timed
		// slot's crate type.
		this.EvaluateCrateWaitTime();
		this.EvaluateCrateImage();
		// Before tutorial step 9, any saved timer is wiped, so no crate can be counting down.
		if (CPlayerData.m_TutorialIndex < 9)
		{
			this.m_CanClaimCrate = false;
			CPlayerData.CrateTimePassed = 0.0;
			this.HideAllTimerText();
			CPlayerData.m_HasActivatedCrateTimer = false;
		}
		if (!CPlayerData.m_HasActivatedCrateTimer)
		{
			base.enabled = false;
		}
		else
		{
			base.enabled = true;
		}
		// Pending quick-fight wins are turned into a crate only after the slots are restored, so
		// the new crate lands in a real free slot.
		this.CheckQuickFightWinAmount();
		// This can only set the full flag; OpenCrate is what clears it.
		this.EvaluateIsCrateSlotFull();
	}

	/// <summary>
	/// Every third quick-fight win grants one crate and resets the counter. A roll of 40 to 60
	/// inclusive (21 of 100 values) gives a Super crate, anything else a Normal one. The tutorial
	/// forces 50, which lands in the Super branch.
	/// </summary>
	private void CheckQuickFightWinAmount()
	{
		if (CPlayerData.QuickFightWinAmount >= 3)
		{
			CPlayerData.SetQuickFightWinAmount(0);
			print("Show get crate screen");
			int roll = Random.Range(0, 100);
			if (CPlayerData.m_TutorialIndex < 9)
			{
				roll = 50;
			}
			if (roll >= 40 && roll <= 60)
			{
				// Passing -1 puts the crate in the first free slot.
				this.AddToCrateList((int)ECrateType.Super, -1);
			}
			else
			{
				this.AddToCrateList((int)ECrateType.Normal, -1);
			}
		}
	}

	/// <summary>
	/// Shortens the remaining wait by counting extra time as already passed. For example, with a
	/// 7200-second wait, 1000 seconds passed and a reduction of 600, 5600 seconds remain. It also
	/// counts the ads watched, and OpenCrate's callers reset that count when the timed crate opens.
	/// </summary>
	public void WatchAdFinished(float reduceTimeAmount)
	{
		CPlayerData.m_CrateWatchAdAmount++;
		CPlayerData.CrateTimePassed += reduceTimeAmount;
		CEventManager.QueueEvent(new CEventPlayer_FinishedWatchAd(0));
	}

	/// <summary>
	/// Opening the crate that is being timed also clears the timer state; opening any other slot
	/// leaves the running timer untouched. The tutorial's free opening pays no gem.
	/// </summary>
	public void UnlockWithGem(int crateIndex, bool paidWithGem = true)
	{
		if (crateIndex == CPlayerData.m_ActivatedCrateIndex)
		{
			this.m_CrateWaitTime = 0.0;
			// The ad count is reset only when the timed crate is the one opened early.
			CPlayerData.m_CrateWatchAdAmount = 0;
			this.OpenCrate(crateIndex, true, paidWithGem);
		}
		else
		{
			this.OpenCrate(crateIndex, false, paidWithGem);
		}
	}

	private void HideAllTimerText()
	{
		for (int i = 0; i < this.m_TimerTextList.Count; i++)
		{
			this.m_TimerTextList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A Normal crate waits 7200 seconds (2 hours) and a Super crate 21600 seconds (6 hours). For
	/// any other type in the timed slot, the previous wait is kept and no countdown label is shown.
	/// </summary>
	private void EvaluateCrateWaitTime()
	{
		if (!CPlayerData.m_HasActivatedCrateTimer)
		{
			return;
		}
		if (this.m_CrateList[CPlayerData.m_ActivatedCrateIndex] == ECrateType.Normal)
		{
			this.m_CrateWaitTime = 7200.0;
		}
		else if (this.m_CrateList[CPlayerData.m_ActivatedCrateIndex] == ECrateType.Super)
		{
			this.m_CrateWaitTime = 21600.0;
		}
		else
		{
			return;
		}
		// Hides every label and then shows only the timed slot's, so at most one countdown is
		// visible.
		this.HideAllTimerText();
		this.m_TimerTextList[CPlayerData.m_ActivatedCrateIndex].gameObject.SetActive(true);
	}

	/// <summary>
	/// Returns the fraction of the wait that has passed; for example, 1800 of 7200 seconds gives
	/// 0.25. It returns 1 when no timer runs, and the value is not clamped, so it goes above 1 once
	/// the wait is over.
	/// </summary>
	public float GetOpenTimePercent()
	{
		if (!CPlayerData.m_HasActivatedCrateTimer)
		{
			return 1f;
		}
		return (float)CPlayerData.CrateTimePassed / (float)this.m_CrateWaitTime;
	}

	/// <summary>
	/// An empty slot gets a disabled button, a fully transparent image and its empty placeholder.
	/// Normal and Super slots get their own sprite at full white. Any other type matches no branch
	/// and keeps the slot's previous visuals.
	/// </summary>
	private void EvaluateCrateImage()
	{
		for (int i = 0; i < this.m_CrateList.Count; i++)
		{
			if (this.m_CrateList[i] == ECrateType.None)
			{
				this.m_ButtonList[i].enabled = false;
				Color color = Color.black;
				color.a = 0f;
				this.m_ImageList[i].color = color;
				this.m_EmptyCrateUIList[i].SetActive(true);
			}
			else if (this.m_CrateList[i] == ECrateType.Normal)
			{
				this.m_ButtonList[i].enabled = true;
				Color color = Color.white;
				color.a = 1f;
				this.m_ImageList[i].color = color;
				this.m_ImageList[i].sprite = this.m_CrateImageSO.m_NormalCrate;
				this.m_EmptyCrateUIList[i].SetActive(false);
			}
			else if (this.m_CrateList[i] == ECrateType.Super)
			{
				this.m_ButtonList[i].enabled = true;
				Color color = Color.white;
				color.a = 1f;
				this.m_ImageList[i].color = color;
				this.m_ImageList[i].sprite = this.m_CrateImageSO.m_SuperCrate;
				this.m_EmptyCrateUIList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// crateTypeIndex is cast straight to ECrateType. A valid specificIndex overrides the first free slot;
	/// if that slot is taken, the first free slot is used instead. When all four slots are full,
	/// nothing happens and no event is queued.
	/// </summary>
	public void AddToCrateList(int crateTypeIndex, int specificIndex = -1)
	{
		ECrateType crateType = (ECrateType)crateTypeIndex;
		bool hasFreeSlot = false;
		int freeSlotIndex = 0;
		// Finds the lowest empty slot; if none is found, hasFreeSlot stays false.
		for (int i = 0; i < 4; i++)
		{
			if (this.m_CrateList[i] == ECrateType.None)
			{
				hasFreeSlot = true;
				freeSlotIndex = i;
				break;
			}
		}
		// A requested slot is used only when it is empty.
		if (specificIndex != -1 && this.m_CrateList[specificIndex] == ECrateType.None)
		{
			hasFreeSlot = true;
			freeSlotIndex = specificIndex;
		}
		if (!hasFreeSlot)
		{
			print("No more crate slot");
			return;
		}
		// The event is queued before the slot is written; both happen only when a slot is free.
		CEventManager.QueueEvent(new CEventPlayer_OnAddCrateBox());
		print("Add " + crateType + " Crate");
		this.m_CrateList[freeSlotIndex] = crateType;
		this.m_LockImageList[freeSlotIndex].gameObject.SetActive(true);
		// Saves the slots to the player data and refreshes the images, then checks whether the
		// last free slot was just used.
		this.UpdateCrateListData();
		this.EvaluateIsCrateSlotFull();
	}

	/// <summary>
	/// Sets the shared full flag when no slot is None. It never clears the flag; OpenCrate does
	/// that.
	/// </summary>
	private void EvaluateIsCrateSlotFull()
	{
		bool allSlotsTaken = true;
		for (int i = 0; i < 4; i++)
		{
			if (this.m_CrateList[i] == ECrateType.None)
			{
				allSlotsTaken = false;
				break;
			}
		}
		if (allSlotsTaken)
		{
			CPlayerData.m_IsCrateSlotFull = true;
		}
	}

	/// <summary>
	/// A tap on the timed slot after its wait has ended opens the crate with no gem cost. Any other
	/// tap, including a tap on the timed slot while it still counts down, opens the unlock screen
	/// for that slot.
	/// </summary>
	public void OnPressCrateBox(int crateIndex)
	{
		if (this.m_CanClaimCrate && crateIndex == CPlayerData.m_ActivatedCrateIndex)
		{
			CPlayerData.m_CrateWatchAdAmount = 0;
			this.OpenCrate(crateIndex, true);
		}
		else
		{
			this.m_CrateBoxUnlockScreen.OpenScreen(crateIndex);
		}
	}

	/// <summary>
	/// Only one crate can be timed at a time, so a second request is ignored until ResetCrateTimer
	/// clears the flag. The elapsed time is not reset here; it starts from whatever CrateTimePassed
	/// holds, which ResetCrateTimer and the tutorial branch of LoadCrate set to 0.
	/// </summary>
	public void StartUnlockingCrate(int crateIndex)
	{
		if (!CPlayerData.m_HasActivatedCrateTimer)
		{
			CPlayerData.m_HasActivatedCrateTimer = true;
			CPlayerData.m_ActivatedCrateIndex = crateIndex;
			this.EvaluateCrateWaitTime();
			// Re-enables the component so Update starts drawing the countdown.
			base.enabled = true;
		}
		else
		{
			print("Already activated crate");
		}
	}

	/// <summary>
	/// Order matters here. The contents are generated from the slot's type before ResetCrateTimer
	/// sets the slot to None; done the other way round, the None type would match no branch and the
	/// player would get nothing.
	/// </summary>
	public void OpenCrate(int crateIndex, bool isSameIndex, bool unlockWithGem = false)
	{
		print("Open crate: " + this.m_CrateList[crateIndex]);
		this.GetCrateContent(this.m_CrateList[crateIndex], 0, 0, 1);
		this.ResetCrateTimer(crateIndex, isSameIndex);
		CEventManager.QueueEvent(new CEventPlayer_OpenCrateBox(unlockWithGem, crateIndex));
		// An opened crate frees a slot, so the full flag is cleared.
		CPlayerData.m_IsCrateSlotFull = false;
	}

	/// <summary>
	/// Routes each crate type to its content builder. customTier is used only for Tournament
	/// crates. A custom coin gain of 0 means the gain is calculated, and a None type queues
	/// nothing.
	/// </summary>
	public void GetCrateContent(ECrateType crateType, int customCoinGain, int customGemGain, int customTier = 1)
	{
		if (crateType == ECrateType.Normal)
		{
			this.EvaluateNormalBoxContent(customCoinGain, customGemGain);
			return;
		}
		if (crateType == ECrateType.Super)
		{
			this.EvaluateSuperBoxContent(customCoinGain, customGemGain);
			return;
		}
		if (crateType == ECrateType.Tournament)
		{
			this.EvaluateTournamentBoxContent(customCoinGain, customGemGain, customTier);
			return;
		}
		if (crateType == ECrateType.Core)
		{
			this.EvaluateCoreBoxContent(customCoinGain, customGemGain);
			return;
		}
		if (crateType == ECrateType.Head)
		{
			this.EvaluateHeadBoxContent(customCoinGain, customGemGain);
			return;
		}
		if (crateType == ECrateType.Arm)
		{
			this.EvaluateArmBoxContent(customCoinGain, customGemGain);
			return;
		}
		if (crateType == ECrateType.Leg)
		{
			this.EvaluateLegBoxContent(customCoinGain, customGemGain);
			return;
		}
		if (crateType == ECrateType.Chip)
		{
			this.EvaluateChipBoxContent(customCoinGain, customGemGain);
			return;
		}
		if (crateType == ECrateType.Weapon)
		{
			this.EvaluateWeaponBoxContent(customCoinGain, customGemGain);
		}
	}

	/// <summary>
	/// Any partType other than None returns without adding a part. The roll 0..999 splits as
	/// follows: chip 75 values (7.5%), weapon 225 (22.5%), and core, arm, head and leg 175 each
	/// (17.5%), with leg taking 825 to 999.
	/// </summary>
	private void GenerateRandomPart(int starsAmount, int partGrade, EPartSlot partType = EPartSlot.None)
	{
		if (partType != EPartSlot.None)
		{
			return;
		}
		int roll = Random.Range(0, 1000);
		if (roll >= 0 && roll < 75)
		{
			this.m_PartGainList.Add(this.GetChip(1, 5, starsAmount, partGrade));
			return;
		}
		if (roll >= 75 && roll < 300)
		{
			this.m_PartGainList.Add(this.GetWeapon(1, 9, starsAmount, partGrade));
			return;
		}
		if (roll >= 300 && roll < 475)
		{
			this.m_PartGainList.Add(this.GetCore(1, 5, starsAmount, partGrade));
			return;
		}
		if (roll >= 475 && roll < 650)
		{
			this.m_PartGainList.Add(this.GetArm(1, 5, starsAmount, partGrade));
			return;
		}
		if (roll >= 650 && roll < 825)
		{
			this.m_PartGainList.Add(this.GetHead(1, 5, starsAmount, partGrade));
			return;
		}
		this.m_PartGainList.Add(this.GetLeg(1, 5, starsAmount, partGrade));
	}

	/// <summary>
	/// The multiplier grows with rank and with the grade formula, and the int roll 15..20 is scaled
	/// by 100. For example, rank 3 with a formula value of 0.2 gives 1 + 0.2 + 0.3 = 1.5, so a roll
	/// of 16 pays 2400 coins. A nonzero custom gain replaces the result entirely.
	/// </summary>
	private int CalculateCoinGain(int customCoinGain)
	{
		float multiplier = 1f;
		multiplier += (CPlayerData.PlayerRank - 1f) * 0.1f + 1.5f * CPlayerData.CalculatePartGradeForumla(CPlayerData.PlayerRank);
		int coinGain = Mathf.FloorToInt(Random.Range(15, 21) * 100f * multiplier);
		if (customCoinGain != 0)
		{
			coinGain = customCoinGain;
		}
		return coinGain;
	}

	/// <summary>
	/// Builds five random-slot parts, each with a grade and stars drawn from the player's rank. The
	/// shared list is cleared first, so each opening reports only its own parts.
	/// </summary>
	private void EvaluateNormalBoxContent(int customCoinGain, int customGemGain)
	{
		this.m_PartGainList.Clear();
		int playerRank = this.GetPlayerRank();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		for (int i = 0; i < 5; i++)
		{
			crateGradeStar.RandomizeGradeStar(playerRank, 4);
			this.GenerateRandomPart(crateGradeStar.m_Stars, crateGradeStar.m_Grade, EPartSlot.None);
		}
		Debug.Log(this.m_PartGainList.Count);
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Normal, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	/// <summary>
	/// The first part is fixed at the tier split into grade and stars, for example tier 12 gives
	/// grade 2 and stars 2; then eight randomized parts follow, nine in all.
	/// </summary>
	private void EvaluateTournamentBoxContent(int customCoinGain, int customGemGain, int tier)
	{
		this.m_PartGainList.Clear();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		crateGradeStar.m_GradeStar = tier;
		// tier / 5 is already integer division, so FloorToInt only converts the type.
		crateGradeStar.m_Grade = Mathf.FloorToInt(tier / 5);
		crateGradeStar.m_Stars = tier - 5 * crateGradeStar.m_Grade;
		this.GenerateRandomPart(crateGradeStar.m_Stars, crateGradeStar.m_Grade, EPartSlot.None);
		for (int i = 0; i < 8; i++)
		{
			crateGradeStar.RandomizeGradeStar(tier, 4);
			print("Star" + crateGradeStar.m_Stars);
			this.GenerateRandomPart(crateGradeStar.m_Stars, crateGradeStar.m_Grade, EPartSlot.None);
		}
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Tournament, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	/// <summary>
	/// Works like the tournament crate but uses the player's rank. For example, rank 7 makes the
	/// fixed first part grade 1 with 2 stars; nine parts in all.
	/// </summary>
	private void EvaluateSuperBoxContent(int customCoinGain, int customGemGain)
	{
		this.m_PartGainList.Clear();
		int playerRank = this.GetPlayerRank();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		crateGradeStar.m_GradeStar = playerRank;
		crateGradeStar.m_Grade = Mathf.FloorToInt(playerRank / 5);
		crateGradeStar.m_Stars = playerRank - 5 * crateGradeStar.m_Grade;
		this.GenerateRandomPart(crateGradeStar.m_Stars, crateGradeStar.m_Grade, EPartSlot.None);
		for (int i = 0; i < 8; i++)
		{
			crateGradeStar.RandomizeGradeStar(playerRank, 4);
			print("Star" + crateGradeStar.m_Stars);
			this.GenerateRandomPart(crateGradeStar.m_Stars, crateGradeStar.m_Grade, EPartSlot.None);
		}
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Super, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	/// <summary>
	/// Single-type crates skip the slot roll and add six parts of one kind. The chip crate adds
	/// four.
	/// </summary>
	private void EvaluateCoreBoxContent(int customCoinGain, int customGemGain)
	{
		this.m_PartGainList.Clear();
		int playerRank = this.GetPlayerRank();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		for (int i = 0; i < 6; i++)
		{
			crateGradeStar.RandomizeGradeStar(playerRank, 4);
			this.m_PartGainList.Add(this.GetCore(1, 5, crateGradeStar.m_Stars, crateGradeStar.m_Grade));
		}
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Core, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	private void EvaluateHeadBoxContent(int customCoinGain, int customGemGain)
	{
		this.m_PartGainList.Clear();
		int playerRank = this.GetPlayerRank();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		for (int i = 0; i < 6; i++)
		{
			crateGradeStar.RandomizeGradeStar(playerRank, 4);
			this.m_PartGainList.Add(this.GetHead(1, 5, crateGradeStar.m_Stars, crateGradeStar.m_Grade));
		}
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Head, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	private void EvaluateArmBoxContent(int customCoinGain, int customGemGain)
	{
		this.m_PartGainList.Clear();
		int playerRank = this.GetPlayerRank();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		for (int i = 0; i < 6; i++)
		{
			crateGradeStar.RandomizeGradeStar(playerRank, 4);
			this.m_PartGainList.Add(this.GetArm(1, 5, crateGradeStar.m_Stars, crateGradeStar.m_Grade));
		}
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Arm, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	private void EvaluateLegBoxContent(int customCoinGain, int customGemGain)
	{
		this.m_PartGainList.Clear();
		int playerRank = this.GetPlayerRank();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		for (int i = 0; i < 6; i++)
		{
			crateGradeStar.RandomizeGradeStar(playerRank, 4);
			this.m_PartGainList.Add(this.GetLeg(1, 5, crateGradeStar.m_Stars, crateGradeStar.m_Grade));
		}
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Leg, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	private void EvaluateChipBoxContent(int customCoinGain, int customGemGain)
	{
		this.m_PartGainList.Clear();
		int playerRank = this.GetPlayerRank();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		for (int i = 0; i < 4; i++)
		{
			crateGradeStar.RandomizeGradeStar(playerRank, 4);
			this.m_PartGainList.Add(this.GetChip(1, 5, crateGradeStar.m_Stars, crateGradeStar.m_Grade));
		}
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Chip, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	private void EvaluateWeaponBoxContent(int customCoinGain, int customGemGain)
	{
		this.m_PartGainList.Clear();
		int playerRank = this.GetPlayerRank();
		CrateGradeStar crateGradeStar = default(CrateGradeStar);
		for (int i = 0; i < 6; i++)
		{
			crateGradeStar.RandomizeGradeStar(playerRank, 4);
			this.m_PartGainList.Add(this.GetWeapon(1, 9, crateGradeStar.m_Stars, crateGradeStar.m_Grade));
		}
		CEventManager.QueueEvent(new CEventUI_OpenWeaponGainedUI(this.m_PartGainList, ECrateType.Weapon, this.CalculateCoinGain(customCoinGain), customGemGain));
	}

	private int GetPlayerRank()
	{
		return CPlayerData.PlayerRank;
	}

	/// <summary>
	/// Picks uniformly from the unlocked weapons; this needs a non-empty list, which
	/// EvaluateUnlockedWeapon gives only from championship tier 1 up. The display name is looked up
	/// using the enum value as an index, and the part goes into the inventory immediately, before
	/// the reward UI is shown.
	/// </summary>
	private BasePartDataStruct GetWeapon(int indexMinRange, int indexMaxRange, int starAmount, int gradeAmount)
	{
		List<EWeapon> list = this.EvaluateUnlockedWeapon();
		int index = Random.Range(0, list.Count);
		EWeapon weapon = list[index];
		BasePartDataStruct basePartDataStruct = new BasePartDataStruct
		{
			m_Name = InventoryBase.m_Data[(int)weapon].m_Name,
			m_PartType = EPartSlot.Weapon,
			m_WeaponIndex = weapon,
			m_PartGrade = gradeAmount
		};
		basePartDataStruct.EvaluatePartStars(starAmount, false);
		InventoryBase.AddPart(basePartDataStruct);
		return basePartDataStruct;
	}

	/// <summary>
	/// The chip list always has six Typhoon entries. At tier 0 only Typhoon can drop, while from
	/// tier 1 Typhoon is 6 of 13 entries, so its chance is about 46%.
	/// </summary>
	private BasePartDataStruct GetChip(int indexMinRange, int indexMaxRange, int starAmount, int gradeAmount)
	{
		List<EChip> list = this.EvaluateUnlockedChip();
		int index = Random.Range(0, list.Count);
		EChip chip = list[index];
		BasePartDataStruct basePartDataStruct = new BasePartDataStruct
		{
			m_Name = InventoryBase.m_ChipData[(int)chip].m_Name,
			m_PartType = EPartSlot.Chip,
			m_ChipIndex = chip,
			m_PartGrade = gradeAmount
		};
		basePartDataStruct.EvaluatePartStars(starAmount, false);
		InventoryBase.AddPart(basePartDataStruct);
		return basePartDataStruct;
	}

	private BasePartDataStruct GetHead(int indexMinRange, int indexMaxRange, int starAmount, int gradeAmount)
	{
		List<EHead> list = this.EvaluateUnlockedHead();
		int index = Random.Range(0, list.Count);
		EHead head = list[index];
		BasePartDataStruct basePartDataStruct = new BasePartDataStruct
		{
			m_Name = InventoryBase.m_HeadData[(int)head].m_Name,
			m_PartType = EPartSlot.Head,
			m_HeadIndex = head,
			m_PartGrade = gradeAmount
		};
		basePartDataStruct.EvaluatePartStars(starAmount, false);
		InventoryBase.AddPart(basePartDataStruct);
		return basePartDataStruct;
	}

	private BasePartDataStruct GetCore(int indexMinRange, int indexMaxRange, int starAmount, int gradeAmount)
	{
		List<ECore> list = this.EvaluateUnlockedCore();
		int index = Random.Range(0, list.Count);
		ECore core = list[index];
		BasePartDataStruct basePartDataStruct = new BasePartDataStruct
		{
			m_Name = InventoryBase.m_CoreData[(int)core].m_Name,
			m_PartType = EPartSlot.Core,
			m_CoreIndex = core,
			m_PartGrade = gradeAmount
		};
		basePartDataStruct.EvaluatePartStars(starAmount, false);
		InventoryBase.AddPart(basePartDataStruct);
		return basePartDataStruct;
	}

	private BasePartDataStruct GetArm(int indexMinRange, int indexMaxRange, int starAmount, int gradeAmount)
	{
		List<EArm> list = this.EvaluateUnlockedArm();
		int index = Random.Range(0, list.Count);
		EArm arm = list[index];
		BasePartDataStruct basePartDataStruct = new BasePartDataStruct
		{
			m_Name = InventoryBase.m_ArmData[(int)arm].m_Name,
			m_PartType = EPartSlot.Arm,
			m_ArmIndex = arm,
			m_PartGrade = gradeAmount
		};
		basePartDataStruct.EvaluatePartStars(starAmount, false);
		InventoryBase.AddPart(basePartDataStruct);
		return basePartDataStruct;
	}

	private BasePartDataStruct GetLeg(int indexMinRange, int indexMaxRange, int starAmount, int gradeAmount)
	{
		List<ELeg> list = this.EvaluateUnlockedLeg();
		int index = Random.Range(0, list.Count);
		ELeg leg = list[index];
		BasePartDataStruct basePartDataStruct = new BasePartDataStruct
		{
			m_Name = InventoryBase.m_LegData[(int)leg].m_Name,
			m_PartType = EPartSlot.Leg,
			m_LegIndex = leg,
			m_PartGrade = gradeAmount
		};
		basePartDataStruct.EvaluatePartStars(starAmount, false);
		InventoryBase.AddPart(basePartDataStruct);
		return basePartDataStruct;
	}

	/// <summary>
	/// Empties the slot, saves the slots and hides its lock and countdown. The timer flag, the
	/// claim flag and the elapsed time are cleared only when the opened slot is the timed one, so a
	/// timer on another slot keeps running.
	/// </summary>
	private void ResetCrateTimer(int crateIndex, bool isSameIndex)
	{
		this.m_CrateList[crateIndex] = ECrateType.None;
		this.UpdateCrateListData();
		this.m_LockImageList[crateIndex].gameObject.SetActive(false);
		this.m_TimerTextList[crateIndex].gameObject.SetActive(false);
		if (isSameIndex)
		{
			this.m_CanClaimCrate = false;
			CPlayerData.m_HasActivatedCrateTimer = false;
			CPlayerData.CrateTimePassed = 0.0;
		}
	}

	/// <summary>
	/// Builds a fresh int list and replaces the saved one, rather than editing the old list, and
	/// then refreshes the slot visuals.
	/// </summary>
	private void UpdateCrateListData()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < this.m_CrateList.Count; i++)
		{
			list.Add((int)this.m_CrateList[i]);
		}
		CPlayerData.m_CrateIndexList = list;
		this.EvaluateCrateImage();
	}

	/// <summary>
	/// A bought crate is always Normal. It goes into the chosen slot if that slot is empty, or else
	/// into the first free slot.
	/// </summary>
	public void OnPressBuyCrateBoxButton(int index)
	{
		this.AddToCrateList((int)ECrateType.Normal, index);
	}

	/// <summary>
	/// Unlocks add up by tier: 8 weapons at tier 1, 9 at tier 3, 10 at tier 5, 11 at tier 8, 12 at
	/// tier 10 and 13 at tier 13. Below tier 1 the list is empty.
	/// </summary>
	private List<EWeapon> EvaluateUnlockedWeapon()
	{
		List<EWeapon> list = new List<EWeapon>();
		if (PlayFabLogin.m_ChampionshipTier >= 1)
		{
			list.Add(EWeapon.Ball);
			list.Add(EWeapon.Spinner);
			list.Add(EWeapon.Katana);
			list.Add(EWeapon.Laser);
			list.Add(EWeapon.MiniMissle);
			list.Add(EWeapon.SpikeBall);
			list.Add(EWeapon.Sword);
			list.Add(EWeapon.Axe);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 3)
		{
			list.Add(EWeapon.Rocket);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 5)
		{
			list.Add(EWeapon.ENShield);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 8)
		{
			list.Add(EWeapon.Drill);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 10)
		{
			list.Add(EWeapon.Flamethrower);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 13)
		{
			list.Add(EWeapon.Mortar);
		}
		return list;
	}

	private List<EChip> EvaluateUnlockedChip()
	{
		List<EChip> list = new List<EChip>();
		list.Add(EChip.Typhoon);
		list.Add(EChip.Typhoon);
		list.Add(EChip.Typhoon);
		list.Add(EChip.Typhoon);
		list.Add(EChip.Typhoon);
		list.Add(EChip.Typhoon);
		if (PlayFabLogin.m_ChampionshipTier >= 1)
		{
			list.Add(EChip.LeftPunch);
			list.Add(EChip.RightPunch);
			list.Add(EChip.SpinArm);
			list.Add(EChip.Hook);
			list.Add(EChip.Fishing);
			list.Add(EChip.ShootStance);
			list.Add(EChip.Tornado);
		}
		return list;
	}

	/// <summary>
	/// Three heads are unlocked at tier 1 and four at tier 6. The core, arm and leg lists below
	/// follow the same thresholds.
	/// </summary>
	private List<EHead> EvaluateUnlockedHead()
	{
		List<EHead> list = new List<EHead>();
		if (PlayFabLogin.m_ChampionshipTier >= 1)
		{
			list.Add(EHead.Light);
			list.Add(EHead.Medium);
			list.Add(EHead.Heavy);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 6)
		{
			list.Add(EHead.Bumblebee);
		}
		return list;
	}

	private List<ECore> EvaluateUnlockedCore()
	{
		List<ECore> list = new List<ECore>();
		if (PlayFabLogin.m_ChampionshipTier >= 1)
		{
			list.Add(ECore.Light);
			list.Add(ECore.Medium);
			list.Add(ECore.Heavy);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 6)
		{
			list.Add(ECore.Bumblebee);
		}
		return list;
	}

	private List<EArm> EvaluateUnlockedArm()
	{
		List<EArm> list = new List<EArm>();
		if (PlayFabLogin.m_ChampionshipTier >= 1)
		{
			list.Add(EArm.Light);
			list.Add(EArm.Medium);
			list.Add(EArm.Heavy);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 6)
		{
			list.Add(EArm.Bumblebee);
		}
		return list;
	}

	private List<ELeg> EvaluateUnlockedLeg()
	{
		List<ELeg> list = new List<ELeg>();
		if (PlayFabLogin.m_ChampionshipTier >= 1)
		{
			list.Add(ELeg.Light);
			list.Add(ELeg.Medium);
			list.Add(ELeg.Heavy);
		}
		if (PlayFabLogin.m_ChampionshipTier >= 6)
		{
			list.Add(ELeg.Bumblebee);
		}
		return list;
	}

	/// <summary>
	/// Listeners are skipped only when the app is neither playing nor on a mobile platform.
	/// </summary>
	private void OnEnable()
	{
		if (!Application.isPlaying && !Application.isMobilePlatform)
		{
			return;
		}
		CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(new CEventManager.EventDelegate<CEventPlayer_GameDataFinishLoaded>(this.CPlayer_OnStartGame));
		CEventManager.AddListener<CEventPlayer_AddCrateBox>(new CEventManager.EventDelegate<CEventPlayer_AddCrateBox>(this.CPlayer_OnAddCrateBox));
	}

	private void OnDisable()
	{
		if (!Application.isPlaying && !Application.isMobilePlatform)
		{
			return;
		}
		CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(new CEventManager.EventDelegate<CEventPlayer_GameDataFinishLoaded>(this.CPlayer_OnStartGame));
	}

	/// <summary>
	/// LoadCrate disables the component while no timer runs, so crates are still taken then.
	/// </summary>
	private void OnDestroy()
	{
		CEventManager.RemoveListener<CEventPlayer_AddCrateBox>(new CEventManager.EventDelegate<CEventPlayer_AddCrateBox>(this.CPlayer_OnAddCrateBox));
	}

	/// <summary>
	/// LoadCrate runs first so that the wait matches the timed crate's type. A negative saved
	/// elapsed time is raised to exactly the wait: 0 seconds are left, which shows "0:00:00", and
	/// the crate becomes claimable once the elapsed time grows past the wait.
	/// </summary>
	private void CPlayer_OnStartGame(CEventPlayer_GameDataFinishLoaded evt)
	{
		this.LoadCrate();
		if (CPlayerData.CrateTimePassed < 0.0)
		{
			CPlayerData.CrateTimePassed = this.m_CrateWaitTime;
		}
	}

	/// <summary>
	/// The event's type index is cast and placed in the first free slot.
	/// </summary>
	private void CPlayer_OnAddCrateBox(CEventPlayer_AddCrateBox evt)
	{
		this.AddToCrateList(evt.m_CrateTypeIndex, -1);
	}

	public CrateBoxUnlockScreen m_CrateBoxUnlockScreen;

	public List<Image> m_ImageList;

	public List<Image> m_LockImageList;

	public List<GameObject> m_EmptyCrateUIList;

	public List<Button> m_ButtonList;

	public List<TextMeshProUGUI> m_TimerTextList;

	public TextMeshProUGUI m_UnlockScreenTimerText;

	/// <summary>
	/// Always four slots indexed 0..3, matching the lock, image, button, timer and placeholder
	/// lists by index.
	/// </summary>
	public List<ECrateType> m_CrateList;

	/// <summary>
	/// Set by Update when the timed crate's wait has ended; cleared by ResetCrateTimer and by
	/// LoadCrate during the tutorial.
	/// </summary>
	public bool m_CanClaimCrate;

	public CrateImage_ScriptableObject m_CrateImageSO;

	/// <summary>
	/// Reused for every opening and cleared at the start of each content builder.
	/// </summary>
	private List<BasePartDataStruct> m_PartGainList = new List<BasePartDataStruct>();

	/// <summary>
	/// Starts at the Normal crate's 7200 seconds until EvaluateCrateWaitTime sets it from the timed
	/// crate's type.
	/// </summary>
	private double m_CrateWaitTime = 7200.0;
}
