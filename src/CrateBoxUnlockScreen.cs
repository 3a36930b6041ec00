/*
 * Runs the crate unlock popup. OpenScreen reads the chosen crate's type from m_CrateBoxManager to
 * set the art, the texts and a base gem price. It then shows one of three button states, depending
 * on whether a crate timer is running and which crate owns it. The buttons start the timer
 * (UnlockBox), pay gems (PayGem) or show a rewarded Appodeal ad (WatchAd), and each one forwards
 * the result to the crate manager. m_CurrentSelectedIndex and m_GemNeeded are set while the screen
 * opens and are read later by those buttons, so OpenScreen must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using TMPro; //Required If we Need TextMeshPro's specific Class (TextMeshProUGUI) 

public class CrateBoxUnlockScreen : MonoBehaviour, IRewardedVideoAdListener
{
    public CrateBox m_CrateBoxManager;
    public GameObject m_ScreenGroup;
    public GameObject m_SkipTimerGroup;
    public GameObject m_UnlockButton;
    public GameObject m_AnotherBoxUnlocking_Grp;
    public TextMeshProUGUI m_GemNeededText1;
    public TextMeshProUGUI m_GemNeededText2;

    /// <summary>
    /// Full price for the current crate type at zero unlock progress. m_GemNeeded is the price that
    /// PayGem actually charges.
    /// </summary>
    int m_GemNeededBase = 20;
    int m_GemNeeded = 20;

    int m_CurrentSelectedIndex;
    public Image m_CrateImage;
    public TextMeshProUGUI m_TimeNeeded;
    public TextMeshProUGUI m_DescriptionText;
    public TextMeshProUGUI m_TitleText;

    public CrateImage_ScriptableObject m_CrateImageSO;

    private void Awake()
    {
        // Hides the panel at startup. Because this goes through CloseScreen, it also plays the
        // chime.
        CloseScreen();
    }

    public void OpenScreen(int crateIndex)
    {
        // A crate type other than Normal or Super keeps the base price, sprite and texts left over
        // from the previous opening.
        if(m_CrateBoxManager.m_CrateList[crateIndex] == ECrateType.Normal)
        {
            m_GemNeededBase = 20;
            m_CrateImage.sprite = m_CrateImageSO.m_NormalCrate;
            m_TimeNeeded.text = "Unlock : 2h";
            m_TitleText.text = "Normal Crate";
            m_DescriptionText.text = "Get 5 Robot Parts";
        }
        else if (m_CrateBoxManager.m_CrateList[crateIndex] == ECrateType.Super)
        {
            m_GemNeededBase = 60;
            m_CrateImage.sprite = m_CrateImageSO.m_SuperCrate;
            m_TimeNeeded.text = "Unlock : 6h";
            m_TitleText.text = "Super Crate";
            m_DescriptionText.text = "Get 8 Robot Parts";
        }

        SoundManager.PlayAudio("SFX_UIChime2");
        CEventManager.QueueEvent(new CEventPlayer_UseUnlockCrateScreenFeature(EScreenFeature.OpenScreen));

        m_CurrentSelectedIndex = crateIndex;
        m_ScreenGroup.SetActive(true);

        m_AnotherBoxUnlocking_Grp.SetActive(false);
        // Three states: no timer running shows the unlock button, this crate's timer shows the
        // skip group, and another crate's timer shows only the notice group.
        if (!CPlayerData.m_HasActivatedCrateTimer)
        {
            m_UnlockButton.SetActive(true);
            m_SkipTimerGroup.SetActive(false);
        }//Has no active timer
        else
        {
            if (crateIndex == CPlayerData.m_ActivatedCrateIndex)
            {
                CalculateGemNeededToUnlock();
                m_UnlockButton.SetActive(false);
                m_SkipTimerGroup.SetActive(true);
            }//Is the active box index
            else
            {
                // The price is reset to the full base, but the gem texts are left as they were.
                m_GemNeeded = m_GemNeededBase;
                m_SkipTimerGroup.SetActive(false);
                m_UnlockButton.SetActive(false);
                m_AnotherBoxUnlocking_Grp.SetActive(true);

            }//Not the Active Index, Another Box is unlocking
        }

    }

    public void CloseScreen()
    {
        SoundManager.PlayAudio("SFX_UIChime2");
        m_ScreenGroup.SetActive(false);
    }

    public void WatchAd()
    {
        SoundManager.PlayAudio("SFX_UIChime2");
        CEventManager.QueueEvent(new CEventPlayer_UseUnlockCrateScreenFeature(EScreenFeature.SideFeature2));
        ShowRewardedAd();
    }

    void CalculateGemNeededToUnlock()
    { 
        // The price shrinks with progress and is rounded up. For example, a base of 60 at 25%
        // progress gives 45, and at 99% progress gives ceil(0.6) = 1.
        m_GemNeeded = Mathf.CeilToInt(m_GemNeededBase * (1f-m_CrateBoxManager.GetOpenTimePercent()));
        m_GemNeededText1.text = m_GemNeeded.ToString();
        m_GemNeededText2.text = m_GemNeeded.ToString();
    }

    public void PayGem()
    {
        SoundManager.PlayAudio("SFX_UIChime2");
        // While the tutorial index is below 9, the crate unlocks without checking or spending
        // gems, and false is passed to UnlockWithGem.
        if (CPlayerData.m_TutorialIndex < 9)
        {
            m_CrateBoxManager.UnlockWithGem(m_CurrentSelectedIndex, false);
            CloseScreen();
        }
        else
        {
            CEventManager.QueueEvent(new CEventPlayer_UseUnlockCrateScreenFeature(EScreenFeature.SideFeature1));
            // m_GemNeeded comes from the last OpenScreen or UnlockBox call and is not recalculated
            // here. The gem deduction is queued as an event before the unlock call.
            if (CPlayerData.GemAmount >= m_GemNeeded)
            {
                CEventManager.QueueEvent(new CEventPlayer_AddGem(-m_GemNeeded));
                m_CrateBoxManager.UnlockWithGem(m_CurrentSelectedIndex);
                CloseScreen();
            }
            else
            {
                CEventManager.QueueEvent(new CEventPlayer_OpenNotEnoughGemScreen());
            }
        }

    }

    public void UnlockBox()
    {
        SoundManager.PlayAudio("SFX_UIChime2");
        CEventManager.QueueEvent(new CEventPlayer_UseUnlockCrateScreenFeature(EScreenFeature.MainFeature1));
        m_CrateBoxManager.StartUnlockingCrate(m_CurrentSelectedIndex);
        // The price is computed right after the timer starts, so the skip group shows a current
        // price straight away.
        CalculateGemNeededToUnlock();
        m_UnlockButton.SetActive(false);
        m_SkipTimerGroup.SetActive(true);
    }

    public void ShowRewardedAd()
    {
        // Registers this instance as the listener before each show, so the finished callback
        // reaches this screen.
        Appodeal.setRewardedVideoCallbacks(this);
        AppodelAdManager.ShowAd();
    }

    public void onRewardedVideoLoaded(bool isPrecache)
    {
        print("Video loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }

    public void onRewardedVideoShown()
    {
        print("Video shown");
    }

    public void onRewardedVideoClosed(bool finished)
    {
        print("Video closed");
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
        print("Reward: " + amount + " " + name);
        // The reward is applied only here; the other ad callbacks just log.
        StartCoroutine(DelayGetReward());
    }

    IEnumerator DelayGetReward()
    {
        // Waits half a second, then closes the popup and passes 1800f to WatchAdFinished.
        yield return new WaitForSeconds(0.5f);
        CloseScreen();
        m_CrateBoxManager.WatchAdFinished(1800f);
    }

    public void onRewardedVideoExpired()
    {
        print("Video expired");
    }
}
