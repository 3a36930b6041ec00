/*
 * Each BasePartDataStruct holds one owned part's own values (level, experience, grade, stars and
 * rolled bonuses) and combines them with the base row in the static InventoryBase tables. The row
 * is picked by m_PartType and the matching index field. Levelling uses GetAmountToLevelUp and
 * GetPartAddAmount: GetVisualizedEXP previews the result without changing anything, and AddEXP
 * applies it. EvaluatePartStars sets the star and stat-point counts and then calls
 * DistributePoints, which spends those points on the rolled HP, damage or energy fields. CompareTo
 * picks its sort rule from the receiver's m_SortMethod, and InventoryPartData keeps one list of
 * parts per kind.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BasePartDataStruct : System.IComparable<BasePartDataStruct>
{
	/// <summary>
	/// Chooses which index field below and which InventoryBase table the stat getters read.
	/// EPartSlot.None makes the part count as empty.
	/// </summary>
	public EPartSlot m_PartType;
	public ECore m_CoreIndex;
	public EHead m_HeadIndex;
	public EArm m_ArmIndex;
	public ELeg m_LegIndex;
	public EWeapon m_WeaponIndex;
	public EPartSlot m_WeaponSlot;
	public EPartSlot m_ChipSlot;
	public EChip m_ChipIndex;
	public string m_Name;
	/// <summary>
	/// m_HP, m_MinDamage, m_MaxDamage, m_Energy and m_Weight are this instance's own bonuses. The
	/// getters add them on top of the table values, and DistributePoints increases them.
	/// </summary>
	public int m_HP;
	public int m_MinDamage;
	public int m_MaxDamage;
	public int m_Energy;
	public int m_Weight;
	/// <summary>
	/// m_Exp keeps growing with every AddEXP call. m_CurrentExp is the progress inside the current
	/// level and drops back below the threshold when the part levels up.
	/// </summary>
	public int m_Exp;
	public int m_CurrentExp;
	public float m_EXPRatio;
	public int m_Level;
	public int m_PartGrade;
	public int m_StarsAmount;
	public int m_StatPointAmount;
	public bool m_IsNew = true;
	/// <summary>
	/// Only CompareTo reads this, and it uses the receiver's setting, never the other part's.
	/// </summary>
	public ESortMethod m_SortMethod;


	/// <summary>
	/// Levels 49 and above count as max, so GetVisualizedEXP and AddEXP both stop adding experience
	/// there.
	/// </summary>
	public bool IsMaxLevel()
	{
		if(m_Level >= 49)
			return true;
		
		return false;
	}

	/// <summary>
	/// The grade term is cubed. Level 3, 2 stars and grade 1 gives 100*4 + 50*1 + 1*500 = 950.
	/// Grade 2 alone adds 4000, and grade 0 adds nothing.
	/// </summary>
	public int GetCoinAmountRequiredToFuse()
	{
		return 100 * (m_Level + 1) + 50 *(m_StarsAmount - 1) +(m_PartGrade*m_PartGrade*m_PartGrade) * 500;
	}

	/// <summary>
	/// The threshold depends on the current level. Level 2, grade 1 and 3 stars gives 100 + 200 +
	/// 50*(1*3) + 50*2 = 550.
	/// </summary>
	int GetAmountToLevelUp()
	{
		return 100 + 100 * m_Level + ((50 * (m_PartGrade * (m_Level + 1))) + 50 * (m_StarsAmount - 1));
	}

	/// <summary>
	/// Grades 1 to 4 map to 5, 25, 100 and 300. Any other grade, including 0, keeps the multiplier
	/// at 1.
	/// </summary>
	public int GetPartGradeMultiplier()
	{
		int multiplier = 1;

		if(m_PartGrade == 1)
		{
			multiplier = 5;
		}
		else if(m_PartGrade == 2)
		{
			multiplier = 25;
		}
		else if(m_PartGrade == 3)
		{
			multiplier = 100;
		}
		else if(m_PartGrade == 4)
		{
			multiplier = 300;
		}

		return multiplier;
	}

	/// <summary>
	/// Experience gained from feeding in a part of the given grade and level. Each grade this part
	/// is above the fed part removes 0.25 from the factor, which is clamped to 0..2 and then cubed.
	/// For example, own grade 2, fed grade 1, level 4 and 1 star: (50+50+100+0) * 0.75^3 = 84.375,
	/// floored to 84. A fed part four or more grades lower gives 0, and a higher one is capped at 8
	/// times the base.
	/// </summary>
	int GetPartAddAmount(int partGrade, int partLevel)
	{
		int partGradeDiff = this.m_PartGrade - partGrade;
		float diffFactor = Mathf.Clamp(1 - (partGradeDiff * 0.25f), 0, 2);
		int expToAdd = Mathf.FloorToInt((50 + m_PartGrade * 25 + partLevel * 25 + 25 * (m_StarsAmount - 1)) *diffFactor *diffFactor *diffFactor);
		return expToAdd;
	}

	/// <summary>
	/// Works like AddEXP on local copies and leaves the part's fields unchanged. At max level it
	/// returns a default VisualizedPartLevelUpData.
	/// </summary>
	public VisualizedPartLevelUpData GetVisualizedEXP (int partGrade, int partLevel)
	{
		VisualizedPartLevelUpData visualData = new VisualizedPartLevelUpData();

		if(IsMaxLevel())
			return visualData;

		int amountToLevelUp = GetAmountToLevelUp();
		int expToAdd = GetPartAddAmount(partGrade, partLevel);
		int futureCurrentEXP = this.m_CurrentExp + expToAdd;


		if(futureCurrentEXP >= amountToLevelUp)
		{
			// Every level gained is counted against the current level's threshold. For example,
			// 500 against a threshold of 200 gives 2 levels, a remainder of 100 and a ratio of
			// 0.5.
			int newLevel = futureCurrentEXP / amountToLevelUp;
			futureCurrentEXP -= amountToLevelUp * newLevel;
			visualData.m_LevelAdd = newLevel;
		}
		
		float newCurrentEXPRatio = (float)futureCurrentEXP / (float)amountToLevelUp;

		visualData.m_ExpRatio = newCurrentEXPRatio;

		return visualData;


	}

	/// <summary>
	/// Computes the threshold before adding experience, so a multi-level gain still divides by the
	/// old level's threshold, exactly as GetVisualizedEXP does.
	/// </summary>
	public void AddEXP(int partGrade, int partLevel)
	{
		if(IsMaxLevel())
			return;
			

		int amountToLevelUp = GetAmountToLevelUp();
		int expToAdd = GetPartAddAmount(partGrade, partLevel);
		this.m_Exp += expToAdd;
		this.m_CurrentExp += expToAdd;
		Debug.Log("Current EXP : " + m_CurrentExp + "/" + amountToLevelUp);
		if(m_CurrentExp >= amountToLevelUp)
		{
			int newLevel = m_CurrentExp / amountToLevelUp;
			m_CurrentExp -= amountToLevelUp * newLevel;
			this.m_Level+= newLevel;
			Debug.Log("Level up");
		}
		
		// This ratio is measured against the threshold taken at the start of the call, not the new
		// level's threshold.
		this.m_EXPRatio = (float)m_CurrentExp / (float)amountToLevelUp;
	}
	/// <summary>
	/// Each level adds 5% of the table HP (50% for chips), rounded up, and the result is then
	/// scaled by the grade multiplier. For example, a core with table HP 100 at level 3 and grade 1
	/// gets ceil(15) * 5 = 75. Weapons get 0.
	/// </summary>
	public int GetHpLevelUpAmount(int level)
	{
		int hpToAdd = 0;
		if(this.m_PartType == EPartSlot.Core)
		{
			hpToAdd = Mathf.CeilToInt(level * (InventoryBase.m_CoreData[(int)m_CoreIndex].m_HP * 0.05f));
		}
		else if(this.m_PartType == EPartSlot.Head)
		{
			hpToAdd = Mathf.CeilToInt(level * (InventoryBase.m_HeadData[(int)m_HeadIndex].m_HP * 0.05f));
		}
		else if(this.m_PartType == EPartSlot.Arm)
		{
			hpToAdd = Mathf.CeilToInt(level * (InventoryBase.m_ArmData[(int)m_ArmIndex].m_HP * 0.05f));
		}
		else if(this.m_PartType == EPartSlot.Leg)
		{
			hpToAdd = Mathf.CeilToInt(level * (InventoryBase.m_LegData[(int)m_LegIndex].m_HP * 0.05f));
		}
		else if(this.m_PartType == EPartSlot.Chip)
		{
			hpToAdd = Mathf.CeilToInt(level * (InventoryBase.m_ChipData[(int)m_ChipIndex].m_HP * 0.5f));
		}

		return hpToAdd * GetPartGradeMultiplier();
	}
	/// <summary>
	/// The total is table HP × grade multiplier + rolled m_HP + level bonus. For the core above
	/// that is 500 + m_HP + 75. For a weapon the table part stays 0, so only m_HP counts.
	/// </summary>
	public int GetHPTotal()
	{
		int hp = 0;

		if(this.m_PartType == EPartSlot.Core)
		{
			hp = InventoryBase.m_CoreData[(int)m_CoreIndex].m_HP;
		}
		else if(this.m_PartType == EPartSlot.Head)
		{
			hp = InventoryBase.m_HeadData[(int)m_HeadIndex].m_HP;
		}
		else if(this.m_PartType == EPartSlot.Arm)
		{
			hp = InventoryBase.m_ArmData[(int)m_ArmIndex].m_HP;
		}
		else if(this.m_PartType == EPartSlot.Leg)
		{
			hp = InventoryBase.m_LegData[(int)m_LegIndex].m_HP;
		}
		else if(this.m_PartType == EPartSlot.Chip)
		{
			hp = InventoryBase.m_ChipData[(int)m_ChipIndex].m_HP;
		}

		hp *= GetPartGradeMultiplier();
		hp += this.m_HP + GetHpLevelUpAmount(m_Level);
		
		return hp;
	}
	/// <summary>
	/// Each level adds 5% of the weight-adjusted power, rounded up. For example, a power of 310 at
	/// level 4 gives 4 * ceil(15.5) = 64. The weapon table is read whatever the part type is.
	/// </summary>
	public int GetAtkPowerLevelUpAmount(int level)
	{
		int atkPower = GetAtkPowerBasedOnWeight();
		return level * Mathf.CeilToInt(atkPower * 0.05f);
	}
	/// <summary>
	/// Shields and empty weapon indices count as no attack. Otherwise this uses the same formula as
	/// GetMinDamageTotal.
	/// </summary>
	public int GetAtkPowerTotalBasedOnWeight()
	{
		if(this.m_WeaponIndex == EWeapon.None)
		{
			return 0;
		}
		if((this.GetWeaponType() == EWeaponType.ENShield) || (this.GetWeaponType() == EWeaponType.Shield))
		{
			return 0;
		}
			
		return ((int)InventoryBase.m_Data[(int)this.m_WeaponIndex].m_MinDamage + this.m_MinDamage) * GetPartGradeMultiplier() + GetAtkPowerLevelUpAmount(m_Level);
	}
	public int GetAtkPowerBasedOnWeight()
	{
		int attackPower = (int)InventoryBase.m_Data[(int)m_WeaponIndex].m_MinDamage;
		int weight 		= (int)InventoryBase.m_Data[(int)m_WeaponIndex].m_Weight;
		// The factor falls linearly with weight: weight 0 gives 5.1, weight 25 gives 0.1, and
		// anything heavier goes negative. For example, min damage 20, weight 10 and grade 1 give 5
		// - 2 + 0.1 = 3.1, so 20 * 3.1 * 5 = 310 after truncation.
		float multiplier = 5 - ((float)weight / 25f) * 5.0f + 0.1f;
	
		return (int)(attackPower * multiplier * GetPartGradeMultiplier());
	}

	public int GetMinDamageTotal()
	{
		return ((int)InventoryBase.m_Data[(int)m_WeaponIndex].m_MinDamage + this.m_MinDamage) * GetPartGradeMultiplier() + GetAtkPowerLevelUpAmount(m_Level);
	}
	/// <summary>
	/// The level bonus here is the same one added to the minimum, so the gap between min and max
	/// damage does not grow with level.
	/// </summary>
	public int GetMaxDamageTotal()
	{
		return ((int)InventoryBase.m_Data[(int)m_WeaponIndex].m_MaxDamage + this.m_MaxDamage) * GetPartGradeMultiplier() + GetAtkPowerLevelUpAmount(m_Level);
	}
	/// <summary>
	/// Mirrors GetAtkPowerTotalBasedOnWeight: for shields the min-damage formula is reported as
	/// shield power, and every other weapon gives 0.
	/// </summary>
	public int GetShieldPowerTotalBasedOnWeight()
	{
		if(this.m_WeaponIndex == EWeapon.None)
		{
			return 0;
		}
		if((this.GetWeaponType() == EWeaponType.ENShield) || (this.GetWeaponType() == EWeaponType.Shield))
		{
			return ((int)InventoryBase.m_Data[(int)this.m_WeaponIndex].m_MinDamage + this.m_MinDamage) * GetPartGradeMultiplier() + GetAtkPowerLevelUpAmount(m_Level);
		}

		return 0;
	}
	/// <summary>
	/// Chips and None fall through to 0, and their m_Weight is ignored.
	/// </summary>
	public int GetWeightTotal()
	{
		int weight = 0;
		if(this.m_PartType == EPartSlot.Weapon)
		{
			weight = (int)InventoryBase.m_Data[(int)m_WeaponIndex].m_Weight + this.m_Weight;
		}
		else if(this.m_PartType == EPartSlot.Core)
		{
			weight = InventoryBase.m_CoreData[(int)m_CoreIndex].m_Weight + this.m_Weight;
		}
		else if(this.m_PartType == EPartSlot.Head)
		{
			weight = InventoryBase.m_HeadData[(int)m_HeadIndex].m_Weight + this.m_Weight;
		}
		else if(this.m_PartType == EPartSlot.Arm)
		{
			weight = InventoryBase.m_ArmData[(int)m_ArmIndex].m_Weight + this.m_Weight;
		}
		else if(this.m_PartType == EPartSlot.Leg)
		{
			weight = InventoryBase.m_LegData[(int)m_LegIndex].m_Weight + this.m_Weight;
		}
		

		return weight;
	}

	/// <summary>
	/// Only cores, chips and unmatched types have a nonzero rate. They gain 2.5% of the absolute
	/// base energy per level, floored. For example, a core with base 200 at level 5 gets floor(5*5)
	/// = 25. An unmatched type uses a base of 1, so it needs 40 levels to gain 1.
	/// </summary>
	public int GetEnergyLevelUpAmount(int level)
	{
		float enAddRatio = 0.025f;
		float baseEnergy = 1.0f;
		if(this.m_PartType == EPartSlot.Weapon)
		{
			enAddRatio = 0f;
			baseEnergy = InventoryBase.m_Data[(int)m_WeaponIndex].m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Core)
		{
			enAddRatio = 0.025f;
			baseEnergy = InventoryBase.m_CoreData[(int)m_CoreIndex].m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Head)
		{
			enAddRatio = 0f;
			baseEnergy = InventoryBase.m_HeadData[(int)m_HeadIndex].m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Arm)
		{
			enAddRatio = 0f;
			baseEnergy = InventoryBase.m_ArmData[(int)m_ArmIndex].m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Leg)
		{
			enAddRatio = 0;
			baseEnergy = InventoryBase.m_LegData[(int)m_LegIndex].m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Chip)
		{
			enAddRatio = 0.025f;
			baseEnergy = InventoryBase.m_ChipData[(int)m_ChipIndex].m_Energy;
		}
		return Mathf.FloorToInt(level*(Mathf.Abs(baseEnergy)*enAddRatio));
	}

	/// <summary>
	/// Adds table energy, the rolled m_Energy and the level bonus.
	/// </summary>
	public int GetEnergyTotal(bool useAbsoluteNumber = false)
	{
		int energy = 0;

		if(this.m_PartType == EPartSlot.Weapon)
		{
			energy = (int)InventoryBase.m_Data[(int)m_WeaponIndex].m_Energy + this.m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Core)
		{
			energy = InventoryBase.m_CoreData[(int)m_CoreIndex].m_Energy + this.m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Head)
		{
			energy = InventoryBase.m_HeadData[(int)m_HeadIndex].m_Energy + this.m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Arm)
		{
			energy = InventoryBase.m_ArmData[(int)m_ArmIndex].m_Energy + this.m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Leg)
		{
			energy = InventoryBase.m_LegData[(int)m_LegIndex].m_Energy + this.m_Energy;
		}
		else if(this.m_PartType == EPartSlot.Chip)
		{
			energy = InventoryBase.m_ChipData[(int)m_ChipIndex].m_Energy + this.m_Energy;
		}
		energy += GetEnergyLevelUpAmount(m_Level);


		// Non-core parts are limited to zero or below here, so only a core's total can be
		// positive.
		if(m_PartType != EPartSlot.Core && energy > 0)
		{
			energy = 0;
		}

		// The magnitude is used by DistributePoints and by the non-core energy sort.
		if(useAbsoluteNumber)
		{
			return Mathf.Abs(energy);
		}

		return energy;
	}

	/// <summary>
	/// EPartSlot.None and any unmatched type keep "Unknown".
	/// </summary>
	public string GetName()
	{
		string partName = "Unknown";

		if(m_PartType == EPartSlot.Weapon)
		{
			partName = InventoryBase.m_Data[(int)m_WeaponIndex].m_Name;
		}
		else	if(m_PartType == EPartSlot.Core)
		{
			partName = InventoryBase.m_CoreData[(int)m_CoreIndex].m_Name;
		}
		else if(m_PartType == EPartSlot.Head)
		{
			partName = InventoryBase.m_HeadData[(int)m_HeadIndex].m_Name;
		}
		else if(m_PartType == EPartSlot.Arm)
		{
			partName = InventoryBase.m_ArmData[(int)m_ArmIndex].m_Name;
		}
		else if(m_PartType == EPartSlot.Leg)
		{
			partName = InventoryBase.m_LegData[(int)m_LegIndex].m_Name;
		}
		else if(m_PartType == EPartSlot.Chip)
		{
			partName = InventoryBase.m_ChipData[(int)m_ChipIndex].m_Name;
		}

		return partName;
	}
	//forceNoRandom fixes the stat point count and gives non random min/max dmg and hp
	public void EvaluatePartStars(int starAmount, bool forceNoRandom = false)
	{
		if(m_PartType == EPartSlot.Chip)
		{
			m_StarsAmount = InventoryBase.m_ChipData[(int)m_ChipIndex].m_StarAmount;
		}
		else
		{
			m_StarsAmount = starAmount;
		}
		
		m_StarsAmount = CPlayerData.CalculatePartStarForumla(m_StarsAmount);
		// Unity's integer Random.Range excludes its upper bound, so each star level draws from
		// three values: 1 star gives 0–2, 2 stars give 3–5, and so on. Forcing picks the middle
		// value. Counts outside 1–5 use the 1-star band.
		switch(m_StarsAmount)
		{
			case 1:
				m_StatPointAmount = Random.Range(0,3);
				if(forceNoRandom)
				{
					m_StatPointAmount = 1;
				}
				break;
			case 2:
				m_StatPointAmount = Random.Range(3,6);
				if(forceNoRandom)
				{
					m_StatPointAmount = 4;
				}
				break;
			case 3:
				m_StatPointAmount = Random.Range(6,9);
				if(forceNoRandom)
				{
					m_StatPointAmount = 7;
				}
				break;
			case 4:
				m_StatPointAmount = Random.Range(9,12);
				if(forceNoRandom)
				{
					m_StatPointAmount = 10;
				}
				break;
			case 5:
				m_StatPointAmount = Random.Range(12,15);
				if(forceNoRandom)
				{
					m_StatPointAmount = 13;
				}
				break;
			default:
				m_StatPointAmount = Random.Range(0,3);
				if(forceNoRandom)
				{
					m_StatPointAmount = 1;
				}
				break;
		}

		// The grade bonus stays random even when forceNoRandom is set. Grade 2 adds 10–19, and
		// grade 0 adds Range(0,0), which is 0.
		m_StatPointAmount += Random.Range(m_PartGrade * 5, m_PartGrade * 10 );
		DistributePoints(forceNoRandom);
	}

	/// <summary>
	/// Each stat point draws 0–99. With the defaults, draws 95–99 give an energy point, at most one
	/// per call, and any extra goes to passive. forceNoEn raises the passive chance to 100, so
	/// every point becomes passive.
	/// </summary>
	public void DistributePoints(bool forceNoEn = false)
	{
		float chanceForPassive = 95f;
		float chanceForNot = 5;
		if(forceNoEn)
		{
			chanceForPassive = 100;
			chanceForNot = 0;
		}

		// These step sizes are fixed before any points are added, so points added earlier do not
		// enlarge later ones. For example, an HP total of 600 gives steps of 120. The weapon table
		// is read even for non-weapon parts.
		int hpIncreaseAmount = Mathf.CeilToInt(GetHPTotal() * 0.2f);
		int enIncreaseAmount = Mathf.CeilToInt(GetEnergyTotal(true) * 0.1f);
		int atkPowerIncreaseAmount = Mathf.CeilToInt(InventoryBase.m_Data[(int)this.m_WeaponIndex].m_MinDamage * 0.1f);
		
		int passiveCount = 0;
		int enPointCount = 0;

		for(int i = 0; i < m_StatPointAmount; i++)
		{
			int randomPercentage = Random.Range(0,100);
			if(randomPercentage < chanceForPassive)
			{

				passiveCount ++;

			}
			else
			{
				if(randomPercentage >= (100 - chanceForNot)) //5% chance
				{
					if(enPointCount < 1)
					{
						enPointCount ++;
					}
					else
					{
						passiveCount ++;
					}

				}
				else
				{
					passiveCount++;
				}
			}
		}


		// The energy step is added to m_Energy, which GetEnergyTotal then limits to zero or below
		// for non-core parts.
		for(int j = 0; j < enPointCount; j++)
		{
			this.m_Energy += enIncreaseAmount;
		}

		// Weapons put each passive point into min and max damage equally. Other parts put it into
		// HP.
		if(this.m_PartType == EPartSlot.Weapon)
		{
			for(int k = 0; k < passiveCount; k++)
			{
				this.m_MinDamage += atkPowerIncreaseAmount;
				this.m_MaxDamage += atkPowerIncreaseAmount;
			}
		}
		else
		{
			for(int k = 0; k < passiveCount; k++)
			{
				if(forceNoEn)
				{
					// With forcing, each point adds exactly half the step, for example 60 of 120.
					// Otherwise it adds Random.Range(60, 120), which is 60–119.
					this.m_HP += hpIncreaseAmount / 2;	
				}
				else
				{
					this.m_HP += Random.Range(hpIncreaseAmount / 2, hpIncreaseAmount);	
				}
				

			}
		}

	}

	/// <summary>
	/// Grade outweighs stars: grade 1 with 1 star scores 6, higher than grade 0 with 5 stars at 5.
	/// </summary>
	public int GetRarity()
	{
		return GetStarsAmount() + GetPartGrade() * 5 ;
	}

	public int GetStarsAmount()
	{
		// Clamped to 1–5 for rarity. The raw m_StarsAmount is still used by the fuse and
		// experience formulas.
		return Mathf.Clamp(m_StarsAmount,1,5);
	}
	public int GetPartGrade()
	{
		return this.m_PartGrade;
	}
	/// <summary>
	/// Only heads report chip slots, taken from the head table.
	/// </summary>
	public int GetChipSlotAmount()
	{
		if(this.m_PartType == EPartSlot.Head)
		{
			return InventoryBase.m_HeadData[(int)m_HeadIndex].m_ChipSlotCount;
		}

		return 0;
	}

	/// <summary>
	/// Non-leg parts return -1.
	/// </summary>
	public int GetLegType()
	{
		if(this.m_PartType == EPartSlot.Leg)
		{
			return InventoryBase.m_LegData[(int)m_LegIndex].m_LegTypeIndex;
		}
		return -1;
	}

	/// <summary>
	/// A part is empty when its type is None or the index for its own type is None. A type not
	/// listed here counts as not empty.
	/// </summary>
	public bool IsEmptyPart()
	{
		bool isEmpty = false;

		if(this.m_PartType == EPartSlot.None)
		{
			isEmpty = true;
		}
		else if(this.m_PartType == EPartSlot.Weapon)
		{
			if(this.m_WeaponIndex == EWeapon.None)
			{
				isEmpty = true;
			}
		}
		else if(this.m_PartType == EPartSlot.Core)
		{
			if(this.m_CoreIndex == ECore.None)
			{
				isEmpty = true;
			}
		}
		else if(this.m_PartType == EPartSlot.Head)
		{
			if(this.m_HeadIndex == EHead.None)
			{
				isEmpty = true;
			}
		}
		else if(this.m_PartType == EPartSlot.Arm)
		{
			if(this.m_ArmIndex == EArm.None)
			{
				isEmpty = true;
			}
		}
		else if(this.m_PartType == EPartSlot.Leg)
		{
			if(this.m_LegIndex == ELeg.None)
			{
				isEmpty = true;
			}
		}
		else if(this.m_PartType == EPartSlot.Chip)
		{
			if(this.m_ChipIndex == EChip.None)
			{
				isEmpty = true;
			}
		}
		
		return isEmpty;
	}
	/// <summary>
	/// Reads the weapon table through m_WeaponIndex without checking m_PartType.
	/// </summary>
	public EPartSlot GetWeaponSlot()
	{
		return InventoryBase.m_Data[(int)this.m_WeaponIndex].m_WeaponSlot;
	}
	/// <summary>
	/// Non-weapon parts report EWeaponType.None, so the shield checks above do not apply to them.
	/// </summary>
	public EWeaponType GetWeaponType()
	{
		if(this.m_PartType == EPartSlot.Weapon)
		{
			return InventoryBase.m_Data[(int)this.m_WeaponIndex].m_WeaponType;
		}
		else
		{
			return EWeaponType.None;
		}
	}
	public ProjectileData GetProjectileData()
	{
		return InventoryBase.m_Data[(int)this.m_WeaponIndex].m_ProjectileData;
	}

	/// <summary>
	/// The sort helpers return negative, zero or positive. Here the receiver's own kind is compared
	/// by index difference with the same field of other, which only means something when both parts
	/// share a type. A None part returns 1.
	/// </summary>
	int SortByPartIndex(BasePartDataStruct other)
	{
		int index = 0;
		if(other == null)
		{
			index = 1;
		}

		if(m_PartType == EPartSlot.None)
		{
			index = 1;
		}
		else if(m_PartType == EPartSlot.Weapon)
		{
			index = (int)this.m_WeaponIndex - (int)other.m_WeaponIndex;
		}
		else if(m_PartType == EPartSlot.Core)
		{
			index = (int)this.m_CoreIndex - (int)other.m_CoreIndex;
		}
		else if(m_PartType == EPartSlot.Head)
		{
			index = (int)this.m_HeadIndex - (int)other.m_HeadIndex;
		}
		else if(m_PartType == EPartSlot.Arm)
		{
			index = (int)this.m_ArmIndex - (int)other.m_ArmIndex;
		}
		else if(m_PartType == EPartSlot.Leg)
		{
			index = (int)this.m_LegIndex - (int)other.m_LegIndex;
		}
		else if(m_PartType == EPartSlot.Chip)
		{
			index = (int)this.m_ChipIndex - (int)other.m_ChipIndex;
		}
		return index;
	}
	/// <summary>
	/// Weapons are compared by weight-adjusted attack total, and every other type falls back to
	/// index order.
	/// </summary>
	int SortByPartAtk(BasePartDataStruct other)
	{
		int index = 0;
		if(other == null)
		{
			index = 1;
		}

		if(m_PartType == EPartSlot.None)
		{
			index = 1;
		}
		else if(m_PartType == EPartSlot.Weapon)
		{
			if(GetAtkPowerTotalBasedOnWeight() > other.GetAtkPowerTotalBasedOnWeight())
			{
				index = 1;
			}
			else if(GetAtkPowerTotalBasedOnWeight() < other.GetAtkPowerTotalBasedOnWeight())
			{
				index = -1;
			}
			else
			{
				index = 0;
			}
		}
		else if(m_PartType == EPartSlot.Core)
		{
			index = (int)this.m_CoreIndex - (int)other.m_CoreIndex;
		}
		else if(m_PartType == EPartSlot.Head)
		{
			index = (int)this.m_HeadIndex - (int)other.m_HeadIndex;
		}
		else if(m_PartType == EPartSlot.Arm)
		{
			index = (int)this.m_ArmIndex - (int)other.m_ArmIndex;
		}
		else if(m_PartType == EPartSlot.Leg)
		{
			index = (int)this.m_LegIndex - (int)other.m_LegIndex;
		}
		else if(m_PartType == EPartSlot.Chip)
		{
			index = (int)this.m_ChipIndex - (int)other.m_ChipIndex;
		}
		return index;
	}
	/// <summary>
	/// Weapons and chips keep index order, and the remaining types compare GetHPTotal.
	/// </summary>
	int SortByPartHP(BasePartDataStruct other)
	{
		int index = 1;
		if(other == null)
		{
			index = 1;
		}

		if(m_PartType == EPartSlot.None)
		{
			index = 1;
		}
		else if(m_PartType == EPartSlot.Weapon)
		{
			index = (int)this.m_WeaponIndex - (int)other.m_WeaponIndex;
		}
		else if(m_PartType == EPartSlot.Chip)
		{
			index = (int)this.m_ChipIndex - (int)other.m_ChipIndex;
		}
		else if(GetHPTotal() < other.GetHPTotal())
		{
			index = -1;
		}
		else if(GetHPTotal() > other.GetHPTotal())
		{
			index = 1;
		}
		else
		{
			index = 0;
		}
		return index;
	}
	/// <summary>
	/// Cores compare signed energy totals, and every other type compares magnitudes.
	/// </summary>
	int SortByPartEnergy(BasePartDataStruct other)
	{
		int index = 0;
		if(other == null)
		{
			index = 1;
		}

		if(m_PartType == EPartSlot.None)
		{
			index = 1;
		}
		else if((m_PartType == EPartSlot.Core))
		{
			if(GetEnergyTotal(false) > other.GetEnergyTotal(false))
			{
				index = 1;
			}
			else if(GetEnergyTotal(false)< other.GetEnergyTotal(false))
			{
				index = -1;
			}
			else
			{
				index = 0;
			}
		}
		else 
		{
			if(GetEnergyTotal(true) > other.GetEnergyTotal(true))
			{
				index = 1;
			}
			else if(GetEnergyTotal(true) < other.GetEnergyTotal(true))
			{
				index = -1;
			}
			else
			{
				index = 0;
			}
		}
		return index;
	}
	int SortByPartLevel(BasePartDataStruct other)
	{
		int index = 0;
		if(other == null)
		{
			index = 1;
		}

		if(m_PartType == EPartSlot.None)
		{
			index = 1;
		}
		else if(this.m_Level < other.m_Level)
		{
			index = -1;
		}
		else if(this.m_Level > other.m_Level)
		{
			index = 1;
		}
		else
		{
			index = 0;
		}
		return index;
	}
	/// <summary>
	/// Compares GetRarity, so grade is weighed before stars.
	/// </summary>
	int SortByPartStars(BasePartDataStruct other)
	{
		int index = 0;
		if(other == null)
		{
			index = 1;
		}

		if(m_PartType == EPartSlot.None)
		{
			index = 1;
		}
		else if(GetRarity() < other.GetRarity())
		{
			index = -1;
		}
		else if(GetRarity() > other.GetRarity())
		{
			index = 1;
		}
		else
		{
			index = 0;
		}
		return index;
	}

	/// <summary>
	/// The result is negated for descending modes. That also turns the positive result for None
	/// parts negative, so they move to the front. Any unlisted mode uses ascending index order.
	/// </summary>
	public int CompareTo(BasePartDataStruct other)
	{
		if(this.m_SortMethod ==  ESortMethod.Atk_Ascending)
		{
			return this.SortByPartAtk(other);

			
		}
		else if(this.m_SortMethod ==  ESortMethod.Atk_Descending)
		{
			return -this.SortByPartAtk(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.Energy_Ascending)
		{
			return this.SortByPartEnergy(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.Energy_Descending)
		{
			return -this.SortByPartEnergy(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.HP_Ascending)
		{
			return this.SortByPartHP(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.HP_Descending)
		{
			return -this.SortByPartHP(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.Level_Ascending)
		{
			return this.SortByPartLevel(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.Level_Descending)
		{
			return -this.SortByPartLevel(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.Index_Ascending)
		{
			return this.SortByPartIndex(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.Index_Descending)
		{
			return -this.SortByPartIndex(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.Stars_Ascending)
		{
			return this.SortByPartStars(other);

		}
		else if(this.m_SortMethod ==  ESortMethod.Stars_Descending)
		{
			return -this.SortByPartStars(other);

		}
		else
		{
			return this.SortByPartIndex(other);

		}


	}
}

[System.Serializable]
public class InventoryPartData
{
	public List<BasePartDataStruct> m_CorePartList = new List<BasePartDataStruct>();
	public List<BasePartDataStruct> m_HeadPartList = new List<BasePartDataStruct>();
	public List<BasePartDataStruct> m_ArmPartList = new List<BasePartDataStruct>();
	public List<BasePartDataStruct> m_LegPartList = new List<BasePartDataStruct>();
	public List<BasePartDataStruct> m_WeaponPartList = new List<BasePartDataStruct>();
	public List<BasePartDataStruct> m_ChipPartList = new List<BasePartDataStruct>();
}
