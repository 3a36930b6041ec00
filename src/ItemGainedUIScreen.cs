/*
 * Shows the rewards from an opened crate one at a time. An open-crate UI event stores the part
 * list and the coin and gem amounts, and shows the closed crate with its name. The open button
 * then swaps to the item panel and shows the first part. Each later ScreenClosed call plays a
 * chime and shows the next reward in a fixed order: parts, then coins, then gems. When nothing is
 * left it queues a finished event and hides the panel, and coins and gems are granted by queued
 * events at the moment they are shown.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ItemGainedUIScreen : MonoBehaviour
{
    public StarUI                                   m_StarUI;
    public PartImage_ScriptableObject               m_ImageList;
    public GameObject                               m_UIGroup;
    public List<BasePartDataStruct>                 m_PartGainList;
    public Image                                    m_Image;
    public GameObject                               m_CrateGrp;
    public Image                                    m_CrateImage;
    public Image                                    m_CoinImage;
    public Image                                    m_GemImage;
    public TextMeshProUGUI                          m_Text;
    public TextMeshProUGUI                          m_HPText;
    public TextMeshProUGUI                          m_AtkText;
    public TextMeshProUGUI                          m_ShieldText;
    public TextMeshProUGUI                          m_EnText;
    public TextMeshProUGUI                          m_ChipEnText;
    public TextMeshProUGUI                          m_CrateName;

    /// <summary>
    /// Pending coin and gem rewards; each is reset to 0 once shown so that ScreenClosed moves past
    /// it.
    /// </summary>
    int                                             m_CoinAmountGained;
    int                                             m_GemAmountGained;
    private void OnEnable()
    {
        // Subscription happens only while playing or on a mobile platform; OnDisable tests the
        // same condition so every add is matched by a remove.
        if (Application.isPlaying || Application.isMobilePlatform)
            CEventManager.AddListener<CEventUI_OpenWeaponGainedUI>(CPlayer_OnOpenWeaponGainedUI);
        
    }

    void OnDisable()
    {
        if (Application.isPlaying || Application.isMobilePlatform)
            CEventManager.RemoveListener<CEventUI_OpenWeaponGainedUI>(CPlayer_OnOpenWeaponGainedUI);
    }
    /// <summary>
    /// Only stores the rewards and labels the crate; nothing is displayed or granted until
    /// OnOpenCrateButtonPress.
    /// </summary>
    private void CPlayer_OnOpenWeaponGainedUI(CEventUI_OpenWeaponGainedUI evt)
    {
        m_CrateGrp.SetActive(true);
        m_UIGroup.SetActive(false);

        // Keeps a reference to the event's list, so the RemoveAt calls in DisplayItemGained shrink
        // that same list.
        m_PartGainList = evt.m_PartGainList;
        m_CoinAmountGained = evt.m_CoinAmountGained;
        m_GemAmountGained = evt.m_GemAmountGained;

        string cartBuyText = "Crate";

        // Crate types not matched below keep the generic "Crate" label.
        if (evt.m_CrateType == ECrateType.Normal)
            cartBuyText = "Normal Crate";
        else if (evt.m_CrateType == ECrateType.Super)
            cartBuyText = "Super Crate";
        else if (evt.m_CrateType == ECrateType.Chip)
            cartBuyText = "Chip Crate";
        else if (evt.m_CrateType == ECrateType.Core)
            cartBuyText = "Core Crate";
        else if (evt.m_CrateType == ECrateType.Weapon)
            cartBuyText = "Weapon Crate";
        else if (evt.m_CrateType == ECrateType.Tournament)
            cartBuyText = "Tournament Crate";

        m_CrateName.text = cartBuyText;
    }
    public void OnOpenCrateButtonPress()
    {
        m_CrateGrp.SetActive(false);
        m_UIGroup.SetActive(true);
        // Shows the first part straight away, so the list is expected to hold at least one entry
        // here.
        DisplayItemGained();
    }
    /// <summary>
    /// Shows the head of the part queue and then removes it. Every stat text is filled first, and
    /// the part type then decides which ones stay visible: HP and EN by default, ATK or DEF instead
    /// of HP for weapons, and a separate chip EN text on its own for chips.
    /// </summary>
    protected void DisplayItemGained()
    {
        int index = 0;

        m_Image.enabled = true;
        m_CoinImage.enabled = false;
        m_GemImage.enabled = false;

        m_StarUI.gameObject.SetActive(true);
        // The star value folds grade into the count: 3 stars at grade 1 gives 3 + 5 = 8, which
        // StarUI turns into the third star group in colour 1.
        m_StarUI.SetStarUIAmount(m_PartGainList[0].m_StarsAmount + 5 * m_PartGainList[0].m_PartGrade, m_PartGainList[0].m_PartGrade);

        print(m_PartGainList[0].m_StarsAmount);

        m_HPText.gameObject.SetActive(true);
        m_AtkText.gameObject.SetActive(false);
        m_ShieldText.gameObject.SetActive(false);
        m_EnText.gameObject.SetActive(true);
        m_ChipEnText.gameObject.SetActive(false);

        m_HPText.text = "HP " + m_PartGainList[0].GetHPTotal();
        m_AtkText.text = "ATK " + m_PartGainList[0].GetAtkPowerTotalBasedOnWeight();
        m_ShieldText.text = "DEF " + m_PartGainList[0].GetShieldPowerTotalBasedOnWeight();
        m_EnText.text = "EN " + m_PartGainList[0].GetEnergyTotal();



        // Each sprite list is indexed by the part's enum cast to int, so list order must follow
        // the enum's values.
        if (m_PartGainList[0].m_PartType == EPartSlot.Core)
        {
            index = (int)m_PartGainList[0].m_CoreIndex;
            m_Image.sprite = m_ImageList.m_CoreImageList[index];
        }
        else if (m_PartGainList[0].m_PartType == EPartSlot.Head)
        {
            index = (int)m_PartGainList[0].m_HeadIndex;
            m_Image.sprite = m_ImageList.m_HeadImageList[index];
        }
        else if (m_PartGainList[0].m_PartType == EPartSlot.Arm)
        {
            index = (int)m_PartGainList[0].m_ArmIndex;
            m_Image.sprite = m_ImageList.m_ArmImageList[index];
        }
        else if (m_PartGainList[0].m_PartType == EPartSlot.Leg)
        {
            index = (int)m_PartGainList[0].m_LegIndex;
            m_Image.sprite = m_ImageList.m_LegImageList[index];
        }
        else if (m_PartGainList[0].m_PartType == EPartSlot.Weapon)
        {
            m_HPText.gameObject.SetActive(false);

            // Shield and ENShield weapons show a defence value instead of attack.
            if (m_PartGainList[0].GetWeaponType() != EWeaponType.Shield && m_PartGainList[0].GetWeaponType() != EWeaponType.ENShield)
            {
                m_AtkText.gameObject.SetActive(true);
            }
            else
            {
                m_ShieldText.gameObject.SetActive(true);
            }

            index = (int)m_PartGainList[0].m_WeaponIndex;
            m_Image.sprite = m_ImageList.m_WeaponImageList[index];
        }
        else if (m_PartGainList[0].m_PartType == EPartSlot.Chip)
        {
            m_ChipEnText.text = "EN " + m_PartGainList[0].GetEnergyTotal();
            m_ChipEnText.gameObject.SetActive(true);
            m_HPText.gameObject.SetActive(false);
            m_EnText.gameObject.SetActive(false);

            index = (int)m_PartGainList[0].m_ChipIndex;
            m_Image.sprite = m_ImageList.m_ChipImageList[index];
        }


        m_Text.text = m_PartGainList[0].m_Name;
        // Removing the shown entry is what makes the next ScreenClosed call advance to the
        // following part.
        m_PartGainList.RemoveAt(0);
    }
    protected void DisplayCoinGained()
    {
        m_HPText.gameObject.SetActive(false);
        m_AtkText.gameObject.SetActive(false);
        m_ShieldText.gameObject.SetActive(false);
        m_EnText.gameObject.SetActive(false);
        m_ChipEnText.gameObject.SetActive(false);

        m_Image.enabled = false;
        m_CoinImage.enabled = true;

        m_StarUI.gameObject.SetActive(false);

        m_Text.text = m_CoinAmountGained.ToString();
        
         
         // The coins are granted here, at display time, and zeroing the amount afterwards keeps
         // them from being shown or granted twice.
         CEventManager.QueueEvent(new CEventPlayer_AddCoin(m_CoinAmountGained));
        
     

        m_CoinAmountGained = 0;
    }
    protected void DisplayGemGained()
    {
        m_HPText.gameObject.SetActive(false);
        m_AtkText.gameObject.SetActive(false);
        m_ShieldText.gameObject.SetActive(false);
        m_EnText.gameObject.SetActive(false);
        m_ChipEnText.gameObject.SetActive(false);

        m_Image.enabled = false;
        m_CoinImage.enabled = false;
        m_GemImage.enabled = true;

        m_StarUI.gameObject.SetActive(false);

        m_Text.text = m_GemAmountGained.ToString();


        CEventManager.QueueEvent(new CEventPlayer_AddGem(m_GemAmountGained));



        // Zeroing ends the gem step, so the next close reaches the finish branch.
        m_GemAmountGained = 0;
    }
    /// <summary>
    /// Called each time the player dismisses the current reward. The checks run in priority order,
    /// so all parts come before coins and coins before gems.
    /// </summary>
    public void ScreenClosed()
    {

        SoundManager.PlayAudio("SFX_UIChime2", 1, 1);


        if (m_PartGainList.Count > 0)
        {
            DisplayItemGained();
        }
        else if (m_CoinAmountGained > 0)
        {
            DisplayCoinGained();
        }
        else if (m_GemAmountGained > 0)
        {
            DisplayGemGained();
        }
        else
        {
            // Reached only once parts, coins and gems are all exhausted; the queued event signals
            // that the crate is done, and the panel is hidden.
            CEventManager.QueueEvent(new CEventPlayer_FinishedGetCrateItem());
            m_UIGroup.SetActive(false);
        }
    }
}
