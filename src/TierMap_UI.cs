/*
 * Sets one tier tile: its number, its stars, the arrow on the player's current tier, and its lock
 * state.
 */
using UnityEngine;
using TMPro;

public class TierMap_UI : MonoBehaviour
{
    public TextMeshProUGUI m_RankText;
    public GameObject m_AnimatedArrow;
    public GameObject m_LockImage;
    public GameObject m_UnockedImage;
    public StarUI m_StarUI;

    public Animation m_TierLockedAnimation;

    public void UpdateTierMapUI(int tier)
    {
        m_RankText.text = tier.ToString();

        m_StarUI.SetStarUIAmount(tier, 1);

        m_AnimatedArrow.SetActive(false);
        // The arrow is cleared first so only the tile equal to PlayerRank shows it.
        if (tier == CPlayerData.PlayerRank)
        {
            m_AnimatedArrow.SetActive(true);
        }
        
        // Check if unocked or locked
        if (tier > CPlayerData.PlayerRank)
        {
            m_LockImage.SetActive(true);
            m_UnockedImage.SetActive(false);
        }
        else
        {
            m_LockImage.SetActive(false);
            m_UnockedImage.SetActive(true);
        }
    }
}
