/*
 * Displays one inventory part, either as a compact grid cell or as a detailed side panel, and
 * turns pointer input on it into taps, part drags or slider drags. Init copies the part data,
 * picks the sprite, fills the stats that the layout and part type call for, and then refreshes the
 * EXP bar. OnPress enables the component so that Update can classify the gesture. OnRelease
 * reports the result to the owning inventory UI and disables the component again. The upgrade
 * preview methods overlay predicted level and stat gains on the EXP bar, and
 * HideVisualizeUpgradePart undoes them.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PartUI : MonoBehaviour
{
    /// <summary>
    /// Minimum absolute vertical component of the drag direction (its dot product with up) that
    /// turns a press into a part drag; below it the move counts as a slider drag.
    /// </summary>
    [SerializeField]
    private float m_DotAngleToStartDrag = 0.15f;
    /// <summary>
    /// Selects the detail panel layout, which shows the name and stats, rather than the compact
    /// grid cell.
    /// </summary>
    public bool                                     m_IsSideUI;

    public PartImage_ScriptableObject               m_ImageList;

    public Image                                    m_PartImage;
    public StarUI                                   m_StarUI;

    /// <summary>
    /// Press state read by Update: a press becomes either a part drag or a slider drag once it has
    /// moved far enough, and OnRelease clears all three flags.
    /// </summary>
    private bool                                    m_IsPressed;
    private bool                                    m_IsDragging;
    private bool                                    m_IsDraggingSlider;
    private float                                   m_PressTimer;
    private Vector3                                 m_PressStartPos;

    public InventoryMainUI                          m_InventoryMainUI;
    public BasePartDataStruct                       m_PartData;

    public EPartSlot                                m_PartType;
    public ECore                                    m_CoreIndex;
    public EHead                                    m_HeadIndex;
    public EArm                                     m_ArmIndex;
    public ELeg                                     m_LegIndex;
    public EWeapon                                  m_WeaponIndex;

    public EChip                                    m_ChipIndex;

    public TextMeshProUGUI                          m_NameText;
    public TextMeshProUGUI                          m_HPText;
    public TextMeshProUGUI                          m_DamageText;
    public TextMeshProUGUI                          m_ShieldText;
    public TextMeshProUGUI                          m_EnergyText;
    public TextMeshProUGUI                          m_WeightText;

    public TextMeshProUGUI                          m_HP_Description_Text;
    public TextMeshProUGUI                          m_Damage_Description_Text;
    public TextMeshProUGUI                          m_Shield_Description_Text;
    public TextMeshProUGUI                          m_Energy_Description_Text;


    public GameObject                               m_NewPartText;
    public TextMeshProUGUI                          m_ChipSlotText;

    public Image                                    m_ChipSlotImage;


    /// <summary>
    /// When set, Update makes this UI follow the pointer and skips drag detection.
    /// </summary>
    bool                                            m_IsDragUI;
    private Vector3                                 m_MouseStartPos;
    Image                                           m_Image;

    public Image                                    m_EXPBar;
    public Image                                    m_EXPBarVisualized;
    public TextMeshProUGUI                          m_LevelText;
    public TextMeshProUGUI                          m_LevelVisualizeText;
    public TextMeshProUGUI                          m_HPVisualizeText;
    public TextMeshProUGUI                          m_DamageVisualizeText;
    public TextMeshProUGUI                          m_EnergyVisualizeText;
    public TextMeshProUGUI                          m_FusionCoinNeededText;

    public GameObject                               m_FuseIndicatorGroup;
    /// <summary>
    /// The component starts disabled so that Update runs only between OnPress and OnRelease, or
    /// while this instance is the dragged copy.
    /// </summary>
    protected void Start()
    {
        m_Image = GetComponent<Image>();
        this.enabled = false;

        if (m_FuseIndicatorGroup)
            m_FuseIndicatorGroup.SetActive(false);
    }
    /// <summary>
    /// Fills the cell or side panel from part data. Shared visibility is set first; the side panel
    /// shows HP and energy by default. The grid cell hides HP and energy, shows the name only for
    /// chips, and shows a new-part marker when the part is flagged new. The part-type branch then
    /// fills type-specific stats and picks the sprite, and the EXP bar is refreshed last.
    /// </summary>
    public void Init(BasePartDataStruct partData, InventoryMainUI owner)
    {
        m_InventoryMainUI = owner;
        m_PartData = partData;
        m_PartType = m_PartData.m_PartType;

        m_NameText.text = m_PartData.GetName();
        // Same star value as the crate screen, stars plus 5 per grade: for example, 2 stars at
        // grade 2 gives 12.
        m_StarUI.SetStarUIAmount(partData.GetStarsAmount() + 5 * partData.GetPartGrade(), partData.GetPartGrade());

        m_DamageText.gameObject.SetActive(false);
        m_Damage_Description_Text.gameObject.SetActive(false);

        if (m_IsSideUI)
        {
            m_HPText.gameObject.SetActive(true);
            m_HP_Description_Text.gameObject.SetActive(true);
            m_EnergyText.gameObject.SetActive(true);
            m_Energy_Description_Text.gameObject.SetActive(true);

            m_ChipSlotText.gameObject.SetActive(false);
            m_ChipSlotImage.gameObject.SetActive(false);

            m_ShieldText.gameObject.SetActive(false);
            m_Shield_Description_Text.gameObject.SetActive(false);
        }
        
        else
        {
            if (m_NewPartText)
            {
                m_NewPartText.SetActive(false);

                if (partData.m_IsNew == true)
                {
                    m_NewPartText.SetActive(true);
                }
            }


            if (partData.m_PartType == EPartSlot.Chip)
                m_NameText.gameObject.SetActive(true);

            else
                m_NameText.gameObject.SetActive(false);

            m_HPText.gameObject.SetActive(false);
            m_HP_Description_Text.gameObject.SetActive(false);
            m_EnergyText.gameObject.SetActive(false);
            m_Energy_Description_Text.gameObject.SetActive(false);
        }
            
        // Each branch copies the enum index from the part data and uses it as the position in the
        // matching sprite list, so list order must follow the enum values.
        if (m_PartType == EPartSlot.Weapon)
        {
            m_WeaponIndex = m_PartData.m_WeaponIndex;

            int index = (int)m_WeaponIndex;
            
            float minDamage = m_PartData.GetMinDamageTotal();
            float maxDamage = m_PartData.GetMaxDamageTotal();
            float weight = m_PartData.GetWeightTotal();

            if (m_IsSideUI)
            {
                m_NameText.text = m_PartData.GetName();

                // Weapon energy is shown with a minus sign; the chip, arm and leg branches do the
                // same, while core energy is shown without a sign.
                m_EnergyText.text = "-" + m_PartData.GetEnergyTotal(true);

                // Shield types show DEF in place of ATK; HP is hidden for every weapon.
                if (m_PartData.GetWeaponType() != EWeaponType.ENShield && m_PartData.GetWeaponType() != EWeaponType.Shield)
                {
                    m_DamageText.text = m_PartData.GetAtkPowerTotalBasedOnWeight().ToString();

                    m_DamageText.gameObject.SetActive(true);
                    m_Damage_Description_Text.gameObject.SetActive(true);


                    m_HPText.gameObject.SetActive(false);
                    m_HP_Description_Text.gameObject.SetActive(false);

                    m_ShieldText.gameObject.SetActive(false);
                    m_Shield_Description_Text.gameObject.SetActive(false);
                }
                else
                {
                    m_ShieldText.text = m_PartData.GetShieldPowerTotalBasedOnWeight().ToString();
                    m_ShieldText.gameObject.SetActive(true);
                    m_Shield_Description_Text.gameObject.SetActive(true);

                    m_DamageText.gameObject.SetActive(false);
                    m_Damage_Description_Text.gameObject.SetActive(false);

                    m_HPText.gameObject.SetActive(false);
                    m_HP_Description_Text.gameObject.SetActive(false);
                }
            }

            m_PartImage.sprite = m_ImageList.m_WeaponImageList[index];
        }
        else if (m_PartType == EPartSlot.Core)
        {
            m_CoreIndex = m_PartData.m_CoreIndex;

            int index = (int)m_CoreIndex;
            
            float hp = m_PartData.GetHPTotal();
            float weight = m_PartData.GetWeightTotal();

            if (m_IsSideUI)
            {
                m_NameText.text = m_PartData.GetName();

                m_HPText.text = hp.ToString();
                m_EnergyText.text = m_PartData.GetEnergyTotal().ToString();
            }

                
            m_PartImage.sprite = m_ImageList.m_CoreImageList[index];
        }
        else if (m_PartType == EPartSlot.Head)
        {
            m_HeadIndex = m_PartData.m_HeadIndex;
            int index = (int)m_HeadIndex;
            
            float hp = m_PartData.GetHPTotal();
            float weight = m_PartData.GetWeightTotal();


            if (m_IsSideUI)
            {
                m_NameText.text = m_PartData.GetName();
                m_HPText.text = hp.ToString();

                m_EnergyText.gameObject.SetActive(false);
                m_Energy_Description_Text.gameObject.SetActive(false);

                // Heads replace the energy line with their chip slot count.
                m_ChipSlotText.gameObject.SetActive(true);
                m_ChipSlotText.text = m_PartData.GetChipSlotAmount().ToString();
                m_ChipSlotImage.gameObject.SetActive(true);

            }

            m_PartImage.sprite = m_ImageList.m_HeadImageList[index];
        }
        else if (m_PartType == EPartSlot.Arm)
        {
            m_ArmIndex = m_PartData.m_ArmIndex;
            int index = (int)m_ArmIndex;
            
            float hp = m_PartData.GetHPTotal();
            float weight = m_PartData.GetWeightTotal();

            // This text is set outside the side-panel check, but the grid cell layout hides the
            // energy text, so it only appears in the side panel.
            m_EnergyText.text = "-" + m_PartData.GetEnergyTotal(true);

            if (m_IsSideUI)
            {
                m_NameText.text = m_PartData.GetName();
                m_HPText.text = hp.ToString();

                m_EnergyText.gameObject.SetActive(true);
                m_Energy_Description_Text.gameObject.SetActive(true);
            }

            m_PartImage.sprite = m_ImageList.m_ArmImageList[index];
        }
        else if (m_PartType == EPartSlot.Leg)
        {
            m_LegIndex = m_PartData.m_LegIndex;
            int index = (int)m_LegIndex;
            
            float hp = m_PartData.GetHPTotal();
            float weight = m_PartData.GetWeightTotal();
            m_EnergyText.text = "-" + m_PartData.GetEnergyTotal(true);

            if (m_IsSideUI)
            {
                m_NameText.text = m_PartData.GetName();
                m_HPText.text = hp.ToString();

                m_EnergyText.gameObject.SetActive(true);
                m_Energy_Description_Text.gameObject.SetActive(true);
            }

            m_PartImage.sprite = m_ImageList.m_LegImageList[index];
        }
        else if (m_PartType == EPartSlot.Chip)
        {
            m_ChipIndex = m_PartData.m_ChipIndex;
            int index = (int)m_ChipIndex;
            
            float hp = m_PartData.GetHPTotal();
            m_EnergyText.text = "-" + m_PartData.GetEnergyTotal(true);

            if (m_IsSideUI)
            {
                m_NameText.text = m_PartData.GetName();
                m_HPText.text = hp.ToString();

                m_EnergyText.gameObject.SetActive(true);
                m_Energy_Description_Text.gameObject.SetActive(true);
            }

            m_PartImage.sprite = m_ImageList.m_ChipImageList[index];
        }

        UpdateEXPBar(partData);
    }

    /// <summary>
    /// Classifies a press by direction and distance. The move must exceed 100 reference pixels
    /// scaled by screen width over 1920, which is 50 px on a 960 px wide screen. Mostly vertical
    /// moves start a part drag and notify the inventory UI. Mostly horizontal ones become slider
    /// drags, which this UI then ignores until release. The direction is checked again every frame
    /// until the distance threshold is crossed.
    /// </summary>
    public void Update()
    {
        if (m_IsDragUI)
        {
            transform.position = Input.mousePosition;
            return;
        }

        if (m_IsPressed && !m_IsDragging && !m_IsDraggingSlider)
        {
            Vector3 RayToMouse = m_PressStartPos - Input.mousePosition;

            float distance = RayToMouse.magnitude;
            float scaleFactor = (float)Screen.width / 1920.0f;

            // Example with a threshold of 0.15: a move of (100, 20) has a normalized y of about
            // 0.196 and starts a part drag, while (100, 10) gives about 0.0995 and becomes a
            // slider drag.
            if (Mathf.Abs(Vector3.Dot(RayToMouse.normalized, Vector3.up)) >= m_DotAngleToStartDrag)
            {
                if (distance < 100 * scaleFactor)
                    return;

                m_IsDraggingSlider = false;
                m_IsDragging = true;
                m_InventoryMainUI.OnDragWeaponUI(m_PartData);
            }
            else
            {
                if (distance < 100 * scaleFactor)
                    return;

                m_IsDraggingSlider = true;
            }
        }
    }
    /// <summary>
    /// Turns this instance into, or back out of, the floating copy that follows the pointer. It
    /// toggles the first child, so at least one child is required.
    /// </summary>
    public void SetActivateDraggedUI(bool activate)
    {
        this.enabled = activate;
        transform.GetChild(0).gameObject.SetActive(activate);
        m_IsDragUI = activate;
        this.transform.position = Input.mousePosition;
    }
    /// <summary>
    /// Enabling the component starts Update's drag detection from the current pointer position.
    /// </summary>
    public void OnPress()
    {
        m_IsPressed = true;
        this.enabled = true;
        m_PressStartPos = Input.mousePosition;
    }

    /// <summary>
    /// Slider drags end silently. A part drag hands off to OnReleasePartUI, and a press that never
    /// crossed the threshold counts as a tap on this part.
    /// </summary>
    public void OnRelease()
    {
        

        if (m_IsDraggingSlider)
        {
            m_IsDraggingSlider = false;
            m_IsPressed = false;
            m_IsDragging = false;
            this.enabled = false;
            return;
        }

        if (m_IsDragging)
            m_InventoryMainUI.OnReleasePartUI();
        else
            m_InventoryMainUI.OnReleaseWeaponUI(m_PartData, this);

        m_IsPressed = false;
        m_IsDragging = false;
        this.enabled = false;
    }
    /// <summary>
    /// Does nothing unless both the bar and the level text are assigned. Max-level parts return
    /// before the coin text is set, so that text keeps its previous value.
    /// </summary>
    public void UpdateEXPBar(BasePartDataStruct partData)
    {
        if (m_EXPBar && m_LevelText)
        {
            if (partData.IsMaxLevel())
            {
                m_EXPBar.fillAmount = 1.0f;
                m_LevelText.text = "MAX";
                return;
            }

            m_EXPBar.fillAmount = partData.m_EXPRatio;
            // Displays the stored level plus one, so level 0 reads as 1.
            m_LevelText.text = (partData.m_Level + 1).ToString();

            m_FusionCoinNeededText.text = "Coin " + partData.GetCoinAmountRequiredToFuse();
            
        }
    }
    /// <summary>
    /// Previews fusing destroyedPart into upgradePart. The real bar is hidden and the visualized
    /// bar shows the predicted EXP ratio. When at least one level would be gained, the level
    /// increase and any positive stat gains are also shown. Texts switched on here stay visible
    /// until HideVisualizeUpgradePart runs.
    /// </summary>
    public void VisualizeUpgradePart(BasePartDataStruct upgradePart, BasePartDataStruct destroyedPart)
    {
        if (m_EXPBar && m_LevelText)
        {
            if (upgradePart.IsMaxLevel())
            {
                return;
            }

             
            VisualizedPartLevelUpData data = upgradePart.GetVisualizedEXP(destroyedPart.m_PartGrade, destroyedPart.m_Level);


            m_EXPBarVisualized.fillAmount = data.m_ExpRatio;

            m_EXPBar.gameObject.SetActive(false);

            int levelAdd = data.m_LevelAdd;

            if (levelAdd >= 1)
            {
                m_LevelVisualizeText.gameObject.SetActive(true);
                m_LevelVisualizeText.text = "+" + levelAdd;

                int atkLevelGain = upgradePart.GetAtkPowerLevelUpAmount(levelAdd);
                int hpLevelGain = upgradePart.GetHpLevelUpAmount(levelAdd);
                int energyLevelGain = upgradePart.GetEnergyLevelUpAmount(levelAdd);

                // The energy gain is the difference between the amounts at the resulting level and
                // the current level: for example, level 3 with levelAdd 2 gives the value at 5
                // minus the value at 3.
                energyLevelGain = upgradePart.GetEnergyLevelUpAmount(upgradePart.m_Level + levelAdd) - upgradePart.GetEnergyLevelUpAmount(upgradePart.m_Level);

                if (upgradePart.m_PartType == EPartSlot.Weapon && atkLevelGain > 0)
                {
                    print(atkLevelGain);
                    m_DamageVisualizeText.gameObject.SetActive(true);
                    m_DamageVisualizeText.text = "+" + atkLevelGain;
                }
                if (hpLevelGain > 0)
                {
                    m_HPVisualizeText.gameObject.SetActive(true);
                    m_HPVisualizeText.text = "+" + hpLevelGain;
                }
                if (energyLevelGain > 0)
                {
                    m_EnergyVisualizeText.gameObject.SetActive(true);
                    // Chip and weapon energy gain is shown with a minus sign and other types with
                    // a plus. This checks the type stored on this UI, not upgradePart's type.
                    if (m_PartType == EPartSlot.Chip || m_PartType == EPartSlot.Weapon)
                        m_EnergyVisualizeText.text = "-" + energyLevelGain;
                    else
                        m_EnergyVisualizeText.text = "+" + energyLevelGain;

                }
            }
        }
    }
    /// <summary>
    /// Undoes VisualizeUpgradePart: clears the predicted fill, hides every preview text and shows
    /// the real bar again.
    /// </summary>
    public void HideVisualizeUpgradePart()
    {
        m_EXPBarVisualized.fillAmount = 0.0f;
        m_LevelVisualizeText.gameObject.SetActive(false);
        m_DamageVisualizeText.gameObject.SetActive(false);
        m_HPVisualizeText.gameObject.SetActive(false);
        m_EnergyVisualizeText.gameObject.SetActive(false);


        m_EXPBar.gameObject.SetActive(true);
        

    }
    /// <summary>
    /// Shows the fuse indicator unless this part is already at max level; IsDraggingReleasePartUI
    /// hides it again.
    /// </summary>
    public void IsDraggingPartUI()
    {
        if (m_PartData.IsMaxLevel())
        {
            return;
        }

        m_FuseIndicatorGroup.SetActive(true);
    }
    public void IsDraggingReleasePartUI()
    {
        m_FuseIndicatorGroup.SetActive(false);
    }
}
