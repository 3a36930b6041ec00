/*
 * Runs the tournament screen: a dragged strip of opponents, star rows and four milestone rewards
 * tied to CPlayerData.TournamentWinAmount. Opening it plays a chime, jumps the strip to a position
 * chosen by win count and sets the star rows. OnBeginDrag and OnDrag move a target position, and
 * Update eases the strip toward it. After game data loads, beaten opponents and claimed rewards
 * are grayed. ClaimReward checks the win threshold and the claimed flag before granting a crate,
 * and GoToFightScene starts a fight only when a core is equipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Tournament_UI : MonoBehaviour
{
    public GameObject m_ScreenGroup;

    public List<GameObject> m_OpponentImages;
    public List<Image> m_RewardImageList;
    public List<StarUI> m_StarUIList;

    public CrateBox m_CrateManager;

    public GameObject m_SliderGrp;
    /// <summary>
    /// Drag limits for the target position. EvaluateSliderStartPos may place it outside them, for
    /// example at 0, and the next drag clamps it back inside.
    /// </summary>
    public float m_MinPosX = -2850;
    public float m_MaxPosX = -785;

    bool m_IsSliderPressed = false;

    /// <summary>
    /// Displayed position, eased toward m_PosX each frame; m_LastPosX holds the mouse x from the
    /// previous drag step.
    /// </summary>
    float m_LerpPosX = 0;
    float m_LastPosX = 0;
    float m_PosX = 0;

    public ELevelName m_LevelName;
    /// <summary>
    /// Copied into CPlayerData.CurrentScreenIndex when a fight starts; WinScreenUI compares that
    /// value after a win.
    /// </summary>
    public int m_CurrentScreenIndex = 0;

    public void OpenScreen()
    {
        SoundManager.PlayAudio("SFX_UIChime2", 1.0f, 1.0f);

        m_ScreenGroup.SetActive(true);

        EvaluateSliderStartPos();

        for(int i = 0; i < m_StarUIList.Count; ++i)
        {
            // Five stars per row: index 7 gives amount 8, row (8-1)/5 = 1, and 8-5 = 3 stars in
            // that row.
            int amount = i + 1;

            int newRow = (amount - 1) / 5;
            int newAmount = amount - newRow * 5;
            m_StarUIList[i].SetStarUIAmount(newAmount, newRow);
        }
    }

    public void CloseScreen()
    {
        m_ScreenGroup.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Closes 5 × deltaTime of the remaining gap each frame; a 100-unit gap shrinks by about 8
        // units at 60 fps.
        m_LerpPosX = Mathf.Lerp(m_LerpPosX, m_PosX, Time.deltaTime * 5.0f);
        m_SliderGrp.transform.localPosition = new Vector3(m_LerpPosX, m_SliderGrp.transform.localPosition.y, 0);
    }

    public void GoToFightScene()
    {
        // Core index 0 counts as no core. The queued event lets other code react, and the scene is
        // not changed.
        if (CPlayerData.Core == null || CPlayerData.Core.m_CoreIndex == 0)
        {
            CEventManager.QueueEvent(new CEventPlayer_NoCoreEquipped());
            print("Open no core screen");
            return;
        }

        SoundManager.PlayAudio("SFX_UIChime", 1.0f, 1.0f);

        CPlayerData.CurrentScreenIndex = m_CurrentScreenIndex;

        CEventManager.QueueEvent(new CEventPlayer_ChangeScene(m_LevelName));
    }

    void EvaluateSliderStartPos()
    {
        // Each band of five wins has a fixed start position; 12 wins gives -3000. Negative counts
        // fall into the first band, while 30 or more matches no band and keeps the previous
        // m_PosX.
        if (CPlayerData.TournamentWinAmount < 5)
        {
            m_PosX = 0;
        }
        else if (CPlayerData.TournamentWinAmount >= 5 && CPlayerData.TournamentWinAmount < 10)
        {
            m_PosX = -1400;
        }
        else if (CPlayerData.TournamentWinAmount >= 10 && CPlayerData.TournamentWinAmount < 15)
        {
            m_PosX = -3000;
        }
        else if (CPlayerData.TournamentWinAmount >= 15 && CPlayerData.TournamentWinAmount < 20)
        {
            m_PosX = -4340;
        }
        else if (CPlayerData.TournamentWinAmount >= 20 && CPlayerData.TournamentWinAmount < 25)
        {
            m_PosX = -5900;
        }
        else if (CPlayerData.TournamentWinAmount >= 25 && CPlayerData.TournamentWinAmount < 30)
        {
            m_PosX = -7000;
        }

        // The strip snaps to the target below, and the eased position starts 10 units off it, so
        // Update shows only a small settling motion.
        m_LerpPosX = m_PosX + 10;

        UpdateSliderGroupPosition();
    }

    bool CheckCanClaimReward(int index)
    {
        // Thresholds per reward index: 0 needs 5 wins, 1 needs 10, 2 needs 20 and 3 needs 30. Any
        // other index is never claimable.
        bool result = false;

        if (index == 0 && CPlayerData.TournamentWinAmount >= 5)
        {
            result = true;
        }

        if (index == 1 && CPlayerData.TournamentWinAmount >= 10)
        {
            result = true;
        }

        if (index == 2 && CPlayerData.TournamentWinAmount >= 20)
        {
            result = true;
        }

        if (index == 3 && CPlayerData.TournamentWinAmount >= 30)
        {
            result = true;
        }

        return result;
    }

    public void ClaimReward(int index)
    {
        if (CheckCanClaimReward(index) == false)
        {
            return;
        }
    
        // The claimed list is created with 100 entries on data load, so indices up to 99 are in
        // range once that handler has run.
        if (CPlayerData.TournamentRewardClaimed[index] == true)
        {
            return;
        }

        // Marked before the crate is granted, so a repeated press stops at the check above.
        CPlayerData.TournamentRewardClaimed[index] = true;

        m_RewardImageList[index].color = Color.gray;

        // The reward index is passed one-based, so index 0 becomes 1.
        m_CrateManager.GetCrateContent(ECrateType.Tournament, 0, 20, index + 1);
    }

    public void OnBeginDrag()
    {
        m_LastPosX = Input.mousePosition.x;
    }

    public void OnDrag()
    {
        // Moves by the change in mouse x since the last step: going from 400 to 430 shifts the
        // target 30 units right, then the result is clamped to the drag limits.
        m_PosX += Input.mousePosition.x - m_LastPosX;

        m_PosX = Mathf.Clamp(m_PosX, m_MinPosX, m_MaxPosX);

        UpdateSliderGroupPosition();

        m_LastPosX = Input.mousePosition.x;
    }

    void UpdateSliderGroupPosition()
    {
        m_SliderGrp.transform.localPosition = new Vector3(m_PosX, m_SliderGrp.transform.localPosition.y, 0);
    }

    void OnEnable()
    {
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }

        CEventManager.AddListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
    }

    void OnDisable()
    {
        if (Application.isPlaying == false && Application.isMobilePlatform == false)
        {
            return;
        }

        CEventManager.RemoveListener<CEventPlayer_GameDataFinishLoaded>(CPlayer_OnGameDataFinishLoaded);
    }

    void CPlayer_OnGameDataFinishLoaded(CEventPlayer_GameDataFinishLoaded evt)
    {
        int amout = CPlayerData.TournamentWinAmount;

        // Grays one opponent image per win, starting from the first.
        for (int i = 0; i < amout; ++i)
        {
            m_OpponentImages[i].GetComponent<Image>().color = Color.gray;
        }

        // A missing or empty claimed list is replaced by 100 false entries before it is read
        // below.
        if(CPlayerData.TournamentRewardClaimed == null || CPlayerData.TournamentRewardClaimed.Count == 0)
        {
            CPlayerData.TournamentRewardClaimed = new List<bool>(new bool[100]);
        }

        for (int i = 0; i < m_RewardImageList.Count; ++i)
        {
            if (CPlayerData.TournamentRewardClaimed[i] == true)
            {
                m_RewardImageList[i].color = Color.gray;
            }
        }
    }
}
