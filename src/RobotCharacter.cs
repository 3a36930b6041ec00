/*
 * Drives one fighting robot in a match, either the player's or an AI opponent, from setup to
 * destruction. When the game-data-loaded event arrives, the robot builds itself: the player's
 * stats and weapons come from CPlayerData, while an AI opponent gets a machine chosen by
 * CPlayerData.CurrentScreenIndex. Update then refills the booster gauge, runs the random AI
 * boosts, and cycles attack-chip animations. Damage goes through ReceiveDamage, which can break
 * the head, arms and body joints at random and ends in OnRobotDestroyed. Match start and end come
 * from outside through StartMatch, OnWin and OnLose, and shared state goes through CGameMode and
 * CEventManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RobotCharacter : MonoBehaviour 
{
    /// <summary>
    /// Full booster gauge. Each boost spends 100 from it, so a full gauge allows one boost at a
    /// time.
    /// </summary>
    public float m_BoosterMax = 100.0f;

    public bool m_IsPlayer;
    public int m_TeamIndex;

    public RootMotion.Dynamics.PuppetMaster m_PuppetMaster;
    public GameObject m_Mesh;
    public GameObject m_CoreMesh;
    public Animator m_Animator;
    /// <summary>
    /// Starts at 3.0 rather than 0 so the first EvaluateSwitchChipAnim call after the match starts
    /// switches chips at once, instead of waiting one second.
    /// </summary>
    float m_ChipTimer = 3.0f;
    /// <summary>
    /// Starts at -1 so the first increment in EvaluateSwitchChipAnim lands on slot 0.
    /// </summary>
    int m_CurrentChipCycleIndex = -1;
    public TextMeshPro m_NameText;
    public TextMeshProUGUI m_NameTextTop;
    public TextMeshProUGUI m_NameTextTopTag;
    public CharacterMovement m_Movement;
    public MachineStruct m_Machine;
    public RobotRigSetup m_RobotRigMeshSetup;

    public float m_HP;
    public float m_HPMax;
    public int m_EN;
    public int m_ENMax;
    public HPBar m_HPBar;

    public float m_Booster;
    public float m_BoosterRefillRate;
    public HPBar m_BoosterBar;
    /// <summary>
    /// Starts false, so the gauge waits one m_CanRefillTime period before refilling. Every boost
    /// sets it back to false.
    /// </summary>
    bool m_CanRefill;
    float m_CanRefillTimer;
    /// <summary>
    /// Derived in InitHPAndBoosterBar from the energy ratio and kept between 0.1 and 1.2 seconds.
    /// </summary>
    float m_CanRefillTime;

    protected float m_AiTimer;
    /// <summary>
    /// Random wait in seconds before the AI's next boost decision. StartMatch seeds it with 0.3 to
    /// 1.0 and EvaluateAIMove re-rolls it with 0.6 to 3.0.
    /// </summary>
    protected float m_AiTime;

    /// <summary>
    /// Filled only for non-player robots in StartMatch. EvaluateAIMove reads it to tell which side
    /// the player is on.
    /// </summary>
    Transform m_PlayerTransform;

    ParticleSystem particles;

    //have we been destroyed?
    public bool m_IsDead;

    bool m_FinishLoading;
    bool m_GameStarted;
    bool m_GameEnded;
    /// <summary>
    /// The boost buttons stay inert until this is true. The player sets it by releasing the touch
    /// after the match starts, and non-player robots get it in StartMatch.
    /// </summary>
    bool m_HasReleasedTouch;

    public GameObject m_LWeapon;
    public GameObject m_RWeapon;
    public GameObject m_LShoulderWeapon;
    public GameObject m_RShoulderWeapon;

    public GameObject m_HeadJoint;
    bool m_HeadJointBroken;

    public GameObject m_LArmJoint;
    bool m_LArmJointBroken;

    public GameObject m_RArmJoint;
    bool m_RArmJointBroken;

    public GameObject m_BodyJoint;
    bool m_BodyJointBroken;

    int m_CurrentChipIndex;
    int m_LastChipIndex;

    bool m_HaveChipSlot;

    /// <summary>
    /// Runs once when game data has loaded, through InitLoadLevelFinished. The player and the AI
    /// branches each set HP and energy before InitHPAndBoosterBar, because the booster refill rate
    /// there is derived from m_EN and m_ENMax.
    /// </summary>
    private void Init()
    {
        particles = (Resources.Load("ExplosionFireballFire") as GameObject).GetComponent<ParticleSystem>();

        m_GameEnded = false;

        if (m_IsPlayer)
        {
            InitHPAndBoosterBar();
            InitHurtBox();
            InitWeapon();

            if (CPlayerData.Head.GetChipSlotAmount() > 0)
            {
                m_HaveChipSlot = true;
            }

            m_NameTextTop.text = CPlayerData.PlayerName;
        }

        if (m_Movement.m_IsAI)
        {
            //enemy
            if (CPlayerData.CurrentScreenIndex == 1)
            {//battle
                // Tournament opponents cycle through 30 custom machine entries by win count. For
                // example, 31 wins gives entry 1.
                m_Machine = CPartGenerator.CreateCustomMachine(ref m_Machine, InventoryBase.m_CustomMachineData[CPlayerData.TournamentWinAmount % 30]);

                m_NameText.text = m_Machine.m_Name;
                m_NameTextTop.text = m_Machine.m_Name;
            }
            else if (CPlayerData.CurrentScreenIndex == 2)
            {//quick fight
                // Random.Range(0, 2) with ints returns 0 or 1. A streak of 0 passes about half the
                // time and a streak of 1 or more always passes, though a logged-in session with
                // real player data is still required.
                if (CPlayerData.WinStreak >= UnityEngine.Random.Range(0, 2)
                    && (PlayFabLogin.m_HasLogin && PlayFabLogin.m_QuickFightMachineData.isRealPlayerData))
                {
                    CGameMode.m_IsChallengingRealPlayer = true;
                    CGameMode.m_RealPlayerPlayfabID = PlayFabLogin.m_QuickFightPlayerData.playfabID;
                    m_Machine = CPartGenerator.CreateCustomMachine(ref m_Machine, PlayFabLogin.m_QuickFightMachineData);

                    m_NameText.text = m_Machine.m_Name;
                    m_NameTextTop.text = PlayFabLogin.m_QuickFightPlayerData.playerName;
                }
                else
                    m_Machine = CPartGenerator.CreateMachine(ref m_Machine, CPlayerData.WinStreak, CPlayerData.PlayerRank);
            }
            else if (CPlayerData.CurrentScreenIndex == 3)
            {//tag team
                if (m_TeamIndex == 0)
                {//tag team partner
                    if (PlayFabLogin.m_HasLogin && PlayFabLogin.m_TagTeamPartnerMachineData.isRealPlayerData)
                    {
                        m_Machine = CPartGenerator.CreateCustomMachine(ref m_Machine, PlayFabLogin.m_TagTeamPartnerMachineData);
                        m_NameText.text = m_Machine.m_Name;
                        m_NameTextTop.text = PlayFabLogin.m_TagPartnerRobotsData.playerName;
                    }
                    else
                    {
                        m_Machine = CPartGenerator.CreateMachine(ref m_Machine, CPlayerData.TagTeamWinAmount, CPlayerData.PlayerRank);
                    }
                }
                else
                    m_Machine = CPartGenerator.CreateMachine(ref m_Machine, CPlayerData.TagTeamWinAmount, CPlayerData.PlayerRank);
            }
            else if (CPlayerData.CurrentScreenIndex == 4)
            {//championship
                CGameMode.m_IsChallengingRealPlayer = true;
                CGameMode.m_RealPlayerPlayfabID = PlayFabLogin.m_ChampionshipOpponentPlayerData.playfabID;
                m_NameTextTop.text = PlayFabLogin.m_ChampionshipOpponentPlayerData.playerName;
                // A nonzero EN is taken to mean the opponent's machine data arrived. Otherwise a
                // generated machine is used, while the top label still shows the opponent's name.
                if (PlayFabLogin.m_ChampionshipMachineData.EN != 0)
                {
                    m_Machine = CPartGenerator.CreateCustomMachine(ref m_Machine, PlayFabLogin.m_ChampionshipMachineData);
                    m_NameText.text = m_Machine.m_Name;
                }
                else
                    m_Machine = CPartGenerator.CreateMachine(ref m_Machine, CPlayerData.WinStreak, CPlayerData.PlayerRank);
            }
            else
            {
                m_Machine = CPartGenerator.CreateMachine(ref m_Machine, CPlayerData.WinStreak, CPlayerData.PlayerRank);
            }

            InitAIWeapon(m_Machine);
            // Real player data carries its own stats, which replace the part totals.
            if (m_Machine.m_IsRealPlayerData)
            {
                m_HPMax = m_Machine.m_CustomHP;
                m_EN = m_Machine.m_CustomEN;
                m_ENMax = m_Machine.m_CustomENMax;
            }
            else
            {
                m_HPMax = m_Machine.GetHPTotal();
                m_EN = m_Machine.GetEnergyTotal();
                m_ENMax = m_Machine.GetEnergyMaxTotal();
            }
            
            InitHPAndBoosterBar();
            InitHurtBox();

            if (m_Machine.m_Head.GetChipSlotAmount() > 0)
            {
                m_HaveChipSlot = true;
            }
        }

        // Rig setup and the speed calculation run for both the player and the AI once their parts
        // are known.
        m_RobotRigMeshSetup.BeginSetup(0.1f);
        CalculateSpeedBasedOnWeight();
    }

    /// <summary>
    /// Maps total part weight to move speed, going from 2.5 for light robots down to 1.5 for heavy
    /// ones. For example, a weight of 10 gives t = 1 - 6/12 = 0.5 and a speed of 2.0. A weight of 4
    /// or less clamps t to 1, giving 2.5, and 16 or more clamps it to 0, giving 1.5.
    /// </summary>
    private void CalculateSpeedBasedOnWeight()
    {
        int weight = 0;

        if (m_IsPlayer)
        {
            weight = CPlayerData.Head.GetWeightTotal() + CPlayerData.Arm.GetWeightTotal() + CPlayerData.Core.GetWeightTotal() + CPlayerData.Leg.GetWeightTotal();
        }
        else
        {
            weight = m_Machine.m_Head.GetWeightTotal() + m_Machine.m_Arm.GetWeightTotal() + m_Machine.m_Core.GetWeightTotal() + m_Machine.m_Leg.GetWeightTotal();
        }

        // weight - 4 is integer arithmetic, but the division by 12.0f is done in float, so
        // fractional steps are kept.
        float t = 1 - ((weight - 4) / 12.0f);
        t = Mathf.Clamp(t, 0.0f, 1.0f);

        m_Movement.m_MoveSpeed = Mathf.Lerp(1.5f, 2.5f, t);
    }

    /// <summary>
    /// Spawns the AI's weapon objects at the four mount points and shows their combined attack
    /// power on the HP bar. For real player data, each weapon's damage and the displayed total come
    /// from the stored custom values instead.
    /// </summary>
    private void InitAIWeapon(MachineStruct machine)
    {
        // Before tutorial step 11, no weapons are spawned and the attack power shows as 0.
        if (CPlayerData.m_TutorialIndex < 11)
        {//don't init attack power
            m_HPBar.UpdateAtkPowerText(0);
            return;
        }

        BasePartDataStruct leftWeapon = machine.m_LWeapon;
        BasePartDataStruct rightWeapon = machine.m_RWeapon;
        BasePartDataStruct leftShoulderWeapon = machine.m_LShoulderWeapon;
        BasePartDataStruct rightShoulderWeapon = machine.m_RShoulderWeapon;

        GameObject weapon = Resources.Load("Weapon") as GameObject;
        GameObject rWeaponGo = Instantiate(weapon, m_RWeapon.transform.position, m_RWeapon.transform.rotation);
        Weapon rWeapon = rWeaponGo.GetComponent<Weapon>();
        rWeapon.Init(this, m_RWeapon, rightWeapon);
        if (machine.m_IsRealPlayerData)
        {
            rWeapon.SetCustomDamage(machine.m_CustomRWeaponAtk);
        }

        GameObject lWeaponGo = Instantiate(weapon, m_LWeapon.transform.position, m_LWeapon.transform.rotation);
        Weapon lWeapon = lWeaponGo.GetComponent<Weapon>();
        lWeapon.Init(this, m_LWeapon, leftWeapon);
        if (machine.m_IsRealPlayerData)
        {
            lWeapon.SetCustomDamage(machine.m_CustomLWeaponAtk);
        }

        // Both hand weapons always count toward the total. Shoulder weapons count only when
        // present and not EWeapon.None.
        int atkPowerTotal = leftWeapon.GetAtkPowerTotalBasedOnWeight() + rightWeapon.GetAtkPowerTotalBasedOnWeight();

        if (leftShoulderWeapon != null && leftShoulderWeapon.m_WeaponIndex != EWeapon.None)
        {
            GameObject lShoulderWeaponGo = Instantiate(weapon, m_LShoulderWeapon.transform.position, m_LShoulderWeapon.transform.rotation);
            Weapon lShoulderWeapon = lShoulderWeaponGo.GetComponent<Weapon>();
            lShoulderWeapon.Init(this, m_LShoulderWeapon, leftShoulderWeapon);
            if (machine.m_IsRealPlayerData)
            {
                lShoulderWeapon.SetCustomDamage(machine.m_CustomLShoulderWeaponAtk);
            }

            atkPowerTotal += leftShoulderWeapon.GetAtkPowerTotalBasedOnWeight();
        }

        if (rightShoulderWeapon != null && rightShoulderWeapon.m_WeaponIndex != EWeapon.None)
        {
            GameObject rShoulderWeaponGo = Instantiate(weapon, m_RShoulderWeapon.transform.position, m_RShoulderWeapon.transform.rotation);
            Weapon rShoulderWeapon = rShoulderWeaponGo.GetComponent<Weapon>();
            rShoulderWeapon.Init(this, m_RShoulderWeapon, rightShoulderWeapon);
            if (machine.m_IsRealPlayerData)
            {
                rShoulderWeapon.SetCustomDamage(machine.m_CustomRShoulderWeaponAtk);
            }

            atkPowerTotal += rightShoulderWeapon.GetAtkPowerTotalBasedOnWeight();
        }

        if (machine.m_IsRealPlayerData)
        {
            atkPowerTotal = machine.m_CustomAtkTotal;
        }

        m_HPBar.UpdateAtkPowerText(atkPowerTotal);
    }
    /// <summary>
    /// For the player, HP and energy are read from CPlayerData here. For the AI, they must already
    /// be set by Init. HP and booster both start full.
    /// </summary>
    private void InitHPAndBoosterBar()
    {
        if (m_IsPlayer)
        {
            m_HPMax = CPlayerData.HP;
            m_EN = CPlayerData.Energy;
            m_ENMax = CPlayerData.EnergyMax;
        }

        m_HP = m_HPMax;
        m_HPBar.UpdateHP(m_HP, m_HPMax);

        m_Booster = m_BoosterMax;
        m_BoosterBar.UpdateHP(m_Booster, m_BoosterMax);

        // With EN 50 and ENMax 100, the rate is 0.7, so the gauge refills at 0.7 * 250 = 175 per
        // second once allowed, and the refill delay becomes 1.2 - 0.7 = 0.5 s. A full energy ratio
        // gives a rate of 1.2, and the delay clamps up to its 0.1 s minimum.
        m_BoosterRefillRate = ((float)m_EN / (float)m_ENMax) + 0.2f;
        m_CanRefillTime = 1.2f - m_BoosterRefillRate;
        m_CanRefillTime = Mathf.Clamp(m_CanRefillTime, 0.1f, 1.2f);
    }

    /// <summary>
    /// GetComponentsInChildren includes the PuppetMaster's own transform, so every transform in the
    /// puppet hierarchy, root included, gets a HurtBox that reports to this robot.
    /// </summary>
    private void InitHurtBox()
    {
        var childern = m_PuppetMaster.GetComponentsInChildren<Transform>();

        for (int i=0; i<childern.Length;++i)
        {
            Transform childTransform = childern[i];
            childTransform.gameObject.AddComponent<HurtBox>().Init(this);
        }
    }

    /// <summary>
    /// Player version of weapon setup. An empty hand slot is replaced by a default part that uses
    /// the damage of inventory entry 0 and a weight of 5, so both hands always get a weapon object.
    /// </summary>
    private void InitWeapon()
    {
        BasePartDataStruct leftWeapon;
        if (CPlayerData.LWeapon != null)
        {
            leftWeapon = CPlayerData.LWeapon;
        }
        else
        {
            leftWeapon = new BasePartDataStruct
            {
                m_WeaponIndex = EWeapon.None,
                m_MinDamage = (int)InventoryBase.m_Data[0].m_MinDamage,
                m_MaxDamage = (int)InventoryBase.m_Data[0].m_MaxDamage,
                m_Weight = 5
            };
        }

        BasePartDataStruct rightWeapon;
        if (CPlayerData.RWeapon != null)
        {
            rightWeapon = CPlayerData.RWeapon;
        }
        else
        {
            rightWeapon = new BasePartDataStruct
            {
                m_WeaponIndex = EWeapon.None,
                m_MinDamage = (int)InventoryBase.m_Data[0].m_MinDamage,
                m_MaxDamage = (int)InventoryBase.m_Data[0].m_MaxDamage,
                m_Weight = 5
            };
        }

        GameObject weapon = Resources.Load("Weapon") as GameObject;
        GameObject rWeaponGo = Instantiate(weapon, m_RWeapon.transform.position, m_RWeapon.transform.rotation);
        Weapon rWeapon = rWeaponGo.GetComponent<Weapon>();
        rWeapon.Init(this, m_RWeapon, rightWeapon);

        GameObject lWeaponGo = Instantiate(weapon, m_LWeapon.transform.position, m_LWeapon.transform.rotation);
        Weapon lWeapon = lWeaponGo.GetComponent<Weapon>();
        lWeapon.Init(this, m_LWeapon, leftWeapon);

        int atkPowerTotal = leftWeapon.GetAtkPowerTotalBasedOnWeight() + rightWeapon.GetAtkPowerTotalBasedOnWeight();

        if (CPlayerData.LShoulderWeapon != null && CPlayerData.LShoulderWeapon.m_WeaponIndex != EWeapon.None)
        {
            GameObject lShoulderWeaponGo = Instantiate(weapon, m_LShoulderWeapon.transform.position, m_LShoulderWeapon.transform.rotation);
            Weapon lShoulderWeapon = lShoulderWeaponGo.GetComponent<Weapon>();
            lShoulderWeapon.Init(this, m_LShoulderWeapon, CPlayerData.LShoulderWeapon);

            atkPowerTotal += CPlayerData.LShoulderWeapon.GetAtkPowerTotalBasedOnWeight();

        }

        if (CPlayerData.RShoulderWeapon != null && CPlayerData.RShoulderWeapon.m_WeaponIndex != EWeapon.None)
        {
            GameObject rShoulderWeaponGo = Instantiate(weapon, m_RShoulderWeapon.transform.position, m_RShoulderWeapon.transform.rotation);
            Weapon rShoulderWeapon = rShoulderWeaponGo.GetComponent<Weapon>();
            rShoulderWeapon.Init(this, m_RShoulderWeapon, CPlayerData.RShoulderWeapon);

            atkPowerTotal += CPlayerData.RShoulderWeapon.GetAtkPowerTotalBasedOnWeight();

        }

        m_HPBar.UpdateAtkPowerText(atkPowerTotal);
    }

    /// <summary>
    /// Sets the animator's chip attack index at match start. For an AI robot, the second SetInteger
    /// replaces the player's chip value with the machine's own chip.
    /// </summary>
    private void InitChipAttackPattern()
    {
        m_CurrentChipIndex = (int)CPlayerData.Chip.m_ChipIndex;
        m_Animator.SetInteger("AtkChipIndex", m_CurrentChipIndex);

        if (m_Movement.m_IsAI)
        {
            m_Animator.SetInteger("AtkChipIndex", (int)m_Machine.m_Chip.m_ChipIndex);
        }
    }

    /// <summary>
    /// Called when the match begins. Non-player robots are marked as released so the boost buttons,
    /// which EvaluateAIMove presses, will respond.
    /// </summary>
    public void StartMatch()
    {
        if (!m_IsPlayer)
        {
            m_HasReleasedTouch = true;
            m_PlayerTransform = CGameMode.m_PlayerTransform;
            m_AiTime = UnityEngine.Random.Range(0.3f, 1.0f);
        }

        InitChipAttackPattern();

        m_GameStarted = true;
    }

    void Update ()
    {
        // Runs before the started check so a tap before the match can still hand this robot to
        // CGameMode.
        EvaluatePlayerControl();

        if (!m_GameStarted)
        {
            return;
        }

        Cheat();
        EvaluateBoostRefill();
        EvaluateAIMove();

        // Chip switching stops once the head joint breaks. EvaluatePartBroken also resets the chip
        // index to 0 at that point.
        if (m_HaveChipSlot && !m_HeadJointBroken)
        {
            EvaluateSwitchChipAnim();
        }
    }

    /// <summary>
    /// Only on non-mobile platforms: G deals 1000 damage to the player robot and F to a non-player
    /// robot.
    /// </summary>
    private void Cheat()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (Input.GetKeyDown(KeyCode.G) && m_IsPlayer)
            {
                ReceiveDamage(1000.0f);
            }

            if (Input.GetKeyDown(KeyCode.F) && !m_IsPlayer)
            {
                ReceiveDamage(1000.0f);
            }
        }
    }

    /// <summary>
    /// Once per second, moves to the next chip slot that holds a chip and, if the chip changed,
    /// restarts the animator from the "None" state with the new index. For example, with 3 slots,
    /// an empty first chip and a second chip in place, the index goes -1 to 0, skips to 1, and
    /// selects the second chip.
    /// </summary>
    private void EvaluateSwitchChipAnim()
    {
        m_ChipTimer += Time.deltaTime;
        if (m_ChipTimer >= 1.0f)
        {
            m_ChipTimer = 0.0f;

            bool chipFound = false;

            if (m_IsPlayer)
            {
                if (CPlayerData.Head.GetChipSlotAmount() <= 0)
                {
                    return;
                }

                // A slot that holds no chip pushes the cycle index on by one. The blocks run in
                // order 0, 1, 2, then 0 again, so a skip from slot 2 back to 0 is still checked in
                // the same tick.
                m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % CPlayerData.Head.GetChipSlotAmount();
                if (!chipFound && m_CurrentChipCycleIndex == 0)
                {
                    if (CPlayerData.Chip != null && CPlayerData.Chip.m_ChipIndex != EChip.None)
                    {
                        m_CurrentChipIndex = (int)CPlayerData.Chip.m_ChipIndex;
                        chipFound = true;
                    }
                    else
                        m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % CPlayerData.Head.GetChipSlotAmount();
                }

                if (!chipFound && m_CurrentChipCycleIndex == 1)
                {
                    if (CPlayerData.Chip2 != null && CPlayerData.Chip2.m_ChipIndex != EChip.None)
                    {
                        m_CurrentChipIndex = (int)CPlayerData.Chip2.m_ChipIndex;
                        chipFound = true;
                    }
                    else
                        m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % CPlayerData.Head.GetChipSlotAmount();
                }

                if (!chipFound && m_CurrentChipCycleIndex == 2)
                {
                    if (CPlayerData.Chip3 != null && CPlayerData.Chip3.m_ChipIndex != EChip.None)
                    {
                        m_CurrentChipIndex = (int)CPlayerData.Chip3.m_ChipIndex;
                        chipFound = true;
                    }
                    else
                        m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % CPlayerData.Head.GetChipSlotAmount();
                }

                if (!chipFound && m_CurrentChipCycleIndex == 0)
                {
                    if (CPlayerData.Chip != null && CPlayerData.Chip.m_ChipIndex != EChip.None)
                    {
                        m_CurrentChipIndex = (int)CPlayerData.Chip.m_ChipIndex;
                        chipFound = true;
                    }
                    else
                        m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % CPlayerData.Head.GetChipSlotAmount();
                }

                // The crossfade and animator update happen only when the chip actually changes, so
                // a single usable chip does not restart its animation every second.
                if (m_LastChipIndex != m_CurrentChipIndex)
                {
                    m_LastChipIndex = m_CurrentChipIndex;
                    m_Animator.CrossFade("None", 0.0f);
                    m_Animator.SetInteger("AtkChipIndex", m_CurrentChipIndex);
                }
                
            }
            else if (m_Movement.m_IsAI)
            {
                // AI branch. Unlike the player branch it has no final slot-0 check, so when slot 2
                // is empty the index wraps to 0 and the chip stays unchanged until the next tick.
                m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % m_Machine.m_Head.GetChipSlotAmount();

                if (!chipFound && m_CurrentChipCycleIndex == 0)
                {
                    if (m_Machine.m_Chip != null && m_Machine.m_Chip.m_ChipIndex != EChip.None)
                    {
                        m_CurrentChipIndex = (int)m_Machine.m_Chip.m_ChipIndex;
                        chipFound = true;
                    }
                    else
                        m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % m_Machine.m_Head.GetChipSlotAmount();
                }

                if (!chipFound && m_CurrentChipCycleIndex == 1)
                {
                    if (m_Machine.m_Chip2 != null && m_Machine.m_Chip2.m_ChipIndex != EChip.None)
                    {
                        m_CurrentChipIndex = (int)m_Machine.m_Chip2.m_ChipIndex;
                        chipFound = true;
                    }
                    else
                        m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % m_Machine.m_Head.GetChipSlotAmount();
                }

                if (!chipFound && m_CurrentChipCycleIndex == 2)
                {
                    if (m_Machine.m_Chip3 != null && m_Machine.m_Chip3.m_ChipIndex != EChip.None)
                    {
                        m_CurrentChipIndex = (int)m_Machine.m_Chip3.m_ChipIndex;
                        chipFound = true;
                    }
                    else
                        m_CurrentChipCycleIndex = (m_CurrentChipCycleIndex + 1) % m_Machine.m_Head.GetChipSlotAmount();
                }

                if (m_LastChipIndex != m_CurrentChipIndex)
                {
                    m_LastChipIndex = m_CurrentChipIndex;
                    m_Animator.CrossFade("None", 0.0f);
                    m_Animator.SetInteger("AtkChipIndex", m_CurrentChipIndex);
                }
            }
        }
    }

    /// <summary>
    /// Two phases: a wait of m_CanRefillTime after the last boost, then a refill at
    /// m_BoosterRefillRate * 250 per second up to m_BoosterMax.
    /// </summary>
    protected void EvaluateBoostRefill()
    {
        if (!m_CanRefill)
        {
            m_CanRefillTimer += Time.deltaTime;
            if (m_CanRefillTimer >= m_CanRefillTime)
            {
                m_CanRefillTimer = 0.0f;
                m_CanRefill = true;
            }
        }

        if (!m_CanRefill)
        {
            return;
        }

        if (m_Booster < m_BoosterMax)
        {
            m_Booster += Time.deltaTime * m_BoosterRefillRate * 250.0f;
            if (m_Booster >= m_BoosterMax)
            {
                m_Booster = m_BoosterMax;

                // The player's CanBoost(true) event is queued only once, when the gauge fills.
                // Each boost queues CanBoost(false).
                if (m_IsPlayer)
                {
                    CEventManager.QueueEvent(new CEventPlayer_CanBoost(true));
                }
            }

            m_BoosterBar.UpdateHP(m_Booster, m_BoosterMax);
        }
    }

    /// <summary>
    /// Handles the player's touch or mouse button. A press after loading but before the match
    /// registers this robot with CGameMode. A release after the match starts enables the boost
    /// buttons.
    /// </summary>
    protected void EvaluatePlayerControl()
    {
        if (!m_IsPlayer)
        {
            return;
        }

        if (m_GameEnded)
        {
            return;
        }

        if (m_Movement.m_IsAI)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (!m_FinishLoading)
            {
                return;
            }

            if (!m_GameStarted)
            {
                CGameMode.SetPlayerRobot(this);
                return;
            }
        }

        if (Input.GetMouseButtonUp(0) && m_GameStarted)
        {
            m_HasReleasedTouch = true;
        }
    }

    /// <summary>
    /// Spends a full boost and lifts the robot up, with none of the started, ended or released
    /// checks the button handlers use.
    /// </summary>
    protected void OnPressLeftScreen()
    {
        // The 95 threshold lets a nearly full gauge boost. Subtracting 100 can leave it at -5, and
        // the refill climbs back from there.
        if (m_Booster >= 95.0f)
        {
            m_Booster -= 100.0f;
            m_BoosterBar.UpdateHP(m_Booster, m_BoosterMax);

            m_CanRefillTimer = 0.0f;
            m_CanRefill = false;

            if (m_IsPlayer)
            {
                CEventManager.QueueEvent(new CEventPlayer_CanBoost(false));
            }
        }
        else
        {
            return;
        }

        m_Movement.BoostUp();

        SoundManager.PlayAudio("SFX_Booster");
    }

    /// <summary>
    /// Same spend as OnPressLeftScreen, but boosts forward.
    /// </summary>
    protected void OnPressRightScreen()
    {
        if (m_Booster >= 95.0f)
        {
            m_Booster -= 100.0f;
            m_BoosterBar.UpdateHP(m_Booster, m_BoosterMax);

            m_CanRefillTimer = 0.0f;
            m_CanRefill = false;

            if (m_IsPlayer)
            {
                CEventManager.QueueEvent(new CEventPlayer_CanBoost(false));
            }
        }
        else
        {
            return;
        }

        m_Movement.BoostForward();

        SoundManager.PlayAudio("SFX_Booster");
    }

    /// <summary>
    /// Treats a yaw of 265 degrees or more as facing left, which decides whether left or right maps
    /// to a forward or a backward boost.
    /// </summary>
    private bool IsFacingLeft()
    {
        bool result = false;
        if (m_Movement.transform.rotation.eulerAngles.y >= 265.0f)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Boosts toward screen left. The robot goes forward if it faces left, otherwise backward. Both
    /// the player's UI and the AI in EvaluateAIMove call this.
    /// </summary>
    public void OnPressBoostLeftButton()
    {
        if (m_GameEnded)
        {
            return;
        }

        if (!m_GameStarted)
        {
            return;
        }

        if (!m_HasReleasedTouch)
        {
            return;
        }

        if (m_Booster >= 95.0f)
        {
            m_Booster -= 100.0f;
            m_BoosterBar.UpdateHP(m_Booster, m_BoosterMax);

            m_CanRefillTimer = 0.0f;
            m_CanRefill = false;

            if (m_IsPlayer)
            {
                CEventManager.QueueEvent(new CEventPlayer_CanBoost(false));
            }
        }
        else
        {
            return;
        }

        if (IsFacingLeft())
        {
            m_Movement.BoostForward();
        }
        else
        {
            m_Movement.BoostBackward();
        }

        SoundManager.PlayAudio("SFX_Booster");
    }

    /// <summary>
    /// Mirror of OnPressBoostLeftButton. Moves toward screen right: backward when facing left,
    /// forward otherwise.
    /// </summary>
    public void OnPressBoostRightButton()
    {
        if (m_GameEnded)
        {
            return;
        }

        if (!m_GameStarted)
        {
            return;
        }

        if (!m_HasReleasedTouch)
        {
            return;
        }

        if (m_Booster >= 95.0f)
        {
            m_Booster -= 100.0f;
            m_BoosterBar.UpdateHP(m_Booster, m_BoosterMax);

            m_CanRefillTimer = 0.0f;
            m_CanRefill = false;

            if (m_IsPlayer)
            {
                CEventManager.QueueEvent(new CEventPlayer_CanBoost(false));
            }
        }
        else
        {
            return;
        }

        if (IsFacingLeft())
        {
            m_Movement.BoostBackward();
        }
        else
        {
            m_Movement.BoostForward();
        }

        SoundManager.PlayAudio("SFX_Booster");
    }

    /// <summary>
    /// Vertical boost with the same guards and booster cost as the side buttons.
    /// </summary>
    public void OnPressBoostUpButton()
    {
        if (m_GameEnded)
        {
            return;
        }

        if (!m_GameStarted)
        {
            return;
        }

        if (!m_HasReleasedTouch)
        {
            return;
        }

        if (m_Booster >= 95.0f)
        {
            m_Booster -= 100.0f;
            m_BoosterBar.UpdateHP(m_Booster, m_BoosterMax);

            m_CanRefillTimer = 0.0f;
            m_CanRefill = false;

            if (m_IsPlayer)
            {
                CEventManager.QueueEvent(new CEventPlayer_CanBoost(false));
            }
        }
        else
        {
            return;
        }

        m_Movement.BoostUp();

        SoundManager.PlayAudio("SFX_Booster");
    }

    /// <summary>
    /// Every m_AiTime seconds, picks a boost: about two thirds of the time a sideways boost,
    /// otherwise an upward one. A failed booster check inside the button handlers makes the choice
    /// do nothing.
    /// </summary>
    void EvaluateAIMove()
    {
        if (m_GameEnded)
        {
            return;
        }

        if (m_Movement.m_IsAI)
        {
            m_AiTimer += Time.deltaTime;
            if (m_AiTimer >= m_AiTime)
            {
                // Dot of the direction to the player with this robot's forward vector. At 0.5 or
                // more (player roughly ahead) or -0.5 or less (roughly behind), the sideways bias
                // changes from 50 to 80 or 20, depending on facing.
                float dotResult = Vector3.Dot((m_PlayerTransform.position - m_Movement.transform.position).normalized, m_Movement.transform.forward);
                int randomAgainstPlayer = 50;
                if (dotResult >= 0.5f)
                {
                    if (IsFacingLeft())
                    {
                        randomAgainstPlayer = 80;
                    }
                    else
                    {
                        randomAgainstPlayer = 20;
                    }
                }
                else if (dotResult <= -0.5f)
                {
                    if (IsFacingLeft())
                    {
                        randomAgainstPlayer = 80;
                    }
                    else
                    {
                        randomAgainstPlayer = 20;
                    }
                }

                m_AiTime = UnityEngine.Random.Range(0.6f, 3.0f);
                m_AiTimer = 0.0f;
                int random = UnityEngine.Random.Range(0, 3);
                if (random == 0)
                {
                    // Random.Range(0, 100) returns 0 to 99, so a bias of 80 chooses left 81% of
                    // the time, 50 gives 51%, and 20 gives 21%.
                    if (UnityEngine.Random.Range(0, 100) <= randomAgainstPlayer)
                    {
                        OnPressBoostLeftButton();
                    }
                    else
                    {
                        OnPressBoostRightButton();
                    }
                }
                else if (random == 1)
                {
                    if (UnityEngine.Random.Range(0, 100) <= randomAgainstPlayer)
                    {
                        OnPressBoostLeftButton();
                    }
                    else
                    {
                        OnPressBoostRightButton();
                    }
                }
                else
                {
                    OnPressBoostUpButton();
                }
            }
        }
    }

    /// <summary>
    /// Ignored once the robot is dead. Part breaks are rolled only below 90% HP, and only HP
    /// strictly below 0 destroys the robot, so a hit to exactly 0 leaves it alive.
    /// </summary>
    public void ReceiveDamage(float damage)
    {
        if (m_IsDead)
        {
            return;
        }

        m_HP -= damage;

        if (m_HP < m_HPMax * 0.9f)
        {
            EvaluatePartBroken();
        }

        if (m_HP < 0)
        {
            OnRobotDestroyed();
        }

        m_HPBar.UpdateHP(m_HP, m_HPMax);
    }

    /// <summary>
    /// Removes hit and weapon behaviour from a broken limb. The returned array includes targetJoint
    /// itself. On each transform, a Weapon is removed only when that transform has no HurtBox.
    /// </summary>
    void DestroyAllChildComponent(GameObject targetJoint)
    {
        Transform[] children = targetJoint.GetComponentsInChildren<Transform>();
        Destroy(targetJoint.GetComponent<HurtBox>());

        for (int i = 0; i < children.Length; i++)
        {
            HurtBox h = children[i].gameObject.GetComponent<HurtBox>();
            if (h)
            {
                Destroy(h);
            }
            else
            {
                Weapon wp = children[i].gameObject.GetComponent<Weapon>();
                if (wp)
                {
                    Destroy(wp);
                }
            }
        }
    }

    /// <summary>
    /// Rolls a break chance for each intact joint. Lower HP means higher odds, and each joint
    /// breaks at most once, thanks to its flag.
    /// </summary>
    private void EvaluatePartBroken()
    {
        if (m_IsDead)
        {
            return;
        }

        if (!m_HeadJointBroken)
        {
            int headBreakRoll = UnityEngine.Random.Range(0, 100);
            // The head needs the 0 to 99 roll to reach a random threshold up to HP fraction *
            // 5000. At 50% HP that range is 0 to 2500, so breaks are rare. At 1% HP it is 0 to 50,
            // so a break is likely.
            int headBreakThreshold = (int)UnityEngine.Random.Range(0.0f,  m_HP / m_HPMax * 5000);
            if (headBreakRoll >= headBreakThreshold)
            {
                m_HeadJointBroken = true;
                m_HeadJoint.GetComponent<RootMotion.Dynamics.JointBreakBroadcaster>().BroadcastMessage("OnJointBreak");
                DestroyAllChildComponent(m_HeadJoint);
                m_Animator.SetTrigger("ResetAnim");
                m_Animator.SetInteger("AtkChipIndex", 0);
            }
        }

        // Arms break when the roll is at least HP fraction * 400. At 20% HP that is 80, about a
        // 20% chance per hit. At 25% HP or above, the arms never break.
        if (!m_LArmJointBroken && UnityEngine.Random.Range(0, 100) >= m_HP / m_HPMax * 400)
        {
            m_LArmJointBroken = true;
            m_LArmJoint.GetComponent<RootMotion.Dynamics.JointBreakBroadcaster>().BroadcastMessage("OnJointBreak");
            DestroyAllChildComponent(m_LArmJoint);
        }

        if (!m_RArmJointBroken && UnityEngine.Random.Range(0, 100) >= m_HP / m_HPMax * 400)
        {
            m_RArmJointBroken = true;
            m_RArmJoint.GetComponent<RootMotion.Dynamics.JointBreakBroadcaster>().BroadcastMessage("OnJointBreak");
            DestroyAllChildComponent(m_RArmJoint);
        }

        // The body can break only after another joint has broken, with the same style of roll
        // scaled by 1000. At 5% HP that is about a 50% chance. A body break destroys the robot.
        if (!m_BodyJointBroken)
        {
            if (m_LArmJointBroken || m_RArmJointBroken || m_HeadJointBroken)
            {
                if (UnityEngine.Random.Range(0, 100) >= m_HP / m_HPMax * 1000)
                {
                    m_BodyJointBroken = true;
                    m_BodyJoint.GetComponent<RootMotion.Dynamics.JointBreakBroadcaster>().BroadcastMessage("OnJointBreak");
                    DestroyAllChildComponent(m_BodyJoint);

                    OnRobotDestroyed();
                }
            }
        }
    }

    public void ResetPuppetMaster()
    {
        StartCoroutine(ResetPuppetMasterDelay());
    }

    /// <summary>
    /// Turns the PuppetMaster off and back on. The WaitForSeconds yield resumes on a later frame,
    /// so the disabled state lasts at least one frame.
    /// </summary>
    IEnumerator ResetPuppetMasterDelay()
    {
        m_PuppetMaster.mode = RootMotion.Dynamics.PuppetMaster.Mode.Disabled;
        yield return new WaitForSeconds(0.001f);
        m_PuppetMaster.mode = RootMotion.Dynamics.PuppetMaster.Mode.Active;
    }

    /// <summary>
    /// One second after destruction, emits one explosion particle at the core scaled by 1.5, then
    /// hides the core, body meshes and name, and plays the explosion sound.
    /// </summary>
    IEnumerator DelayPlayExplodeFX()
    {
        yield return new WaitForSeconds(1.0f);
        ParticleSystem ps = Instantiate(particles);
        ps.transform.position = m_CoreMesh.transform.position;
        ps.transform.localScale = Vector3.one * 1.5f;
        ps.Emit(1);

        m_CoreMesh.SetActive(false);

        HideMesh();
        SoundManager.PlayAudio("SFX_Explosion1");
    }

    /// <summary>
    /// Sets HP to 0 and m_IsDead, which blocks further damage and part breaks. It also stops
    /// movement, turns off the CharacterController, lets the puppet go limp, schedules the
    /// explosion and reports the loss to CGameMode.
    /// </summary>
    private void OnRobotDestroyed()
    {
        m_HP = 0.0f;
        m_IsDead = true;
        m_Movement.StopMovement();
        m_Mesh.GetComponent<CharacterController>().enabled = false;

        ResetPuppetMasterWeight();
        StartCoroutine(DelayPlayExplodeFX());

        CGameMode.AddToRobotDestroyedList(this);
    }

    /// <summary>
    /// Ends input and AI for this robot. A player's loss in quick fight mode, screen index 2,
    /// resets the win streak to 0.
    /// </summary>
    public void OnLose()
    {
        m_GameEnded = true;
        if (m_IsPlayer)
        {
            CEventManager.QueueEvent(new CEventPlayer_PlayerLose());
        }

        if (CPlayerData.CurrentScreenIndex == 2 && m_IsPlayer)
        {
            CPlayerData.WinStreak = 0;
        }
    }

    /// <summary>
    /// Stops movement, turns off animator layer 1, and after one second turns the mesh to yaw 90
    /// and plays the win animation.
    /// </summary>
    public void OnWin()
    {
        m_GameEnded = true;
        m_Movement.StopMovement();
        m_Animator.SetLayerWeight(1, 0.0f);

        StartCoroutine(PlayWinAnim());
    }

    IEnumerator PlayWinAnim()
    {
        yield return new WaitForSeconds(1.0f);
        m_Mesh.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 90.0f, 0.0f));
        m_Animator.SetTrigger("Win");
    }

    /// <summary>
    /// Sets every muscle's mapping weight to 1 and the pin weight to 0, so the puppet follows
    /// physics instead of the animation.
    /// </summary>
    private void ResetPuppetMasterWeight()
    {
        for (int muscleIndex = 0; muscleIndex < m_PuppetMaster.muscles.Length; muscleIndex++)
        {
            m_PuppetMaster.muscles[muscleIndex].props.mappingWeight = 1.0f;
        }

        m_PuppetMaster.pinWeight = 0.0f;
    }

    protected void HideMesh()
    {
        CEventManager.QueueEvent(new CEventPlayer_ShakeCamera(0.25f));
        m_PuppetMaster.gameObject.SetActive(false);
        m_Mesh.SetActive(false);
        m_NameText.gameObject.SetActive(false);
    }

    /// <summary>
    /// The loaded-event listener is paired with its removal in OnDisable. Init only runs if the
    /// robot is enabled when CEventPlayer_GameDataFinishLoaded fires.
    /// </summary>
    private void OnEnable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    private void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
        {
            CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
        }
    }

    void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        InitLoadLevelFinished();
    }

    /// <summary>
    /// m_FinishLoading is set only after Init, so a tap before then cannot register an unbuilt
    /// robot through EvaluatePlayerControl.
    /// </summary>
    public void InitLoadLevelFinished()
    {
        Init();

        m_FinishLoading = true;

        CGameMode.AddToRobotList(this);
    }
}
