/*
 * Fills one row of a championship ranking table from a ChampionshipPlayerData entry and tints the
 * player's own row.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChampionshipRanking_UI : MonoBehaviour
{   
    public TextMeshProUGUI m_RankText;
    public TextMeshProUGUI m_WinCountText;
    public TextMeshProUGUI m_TeamNameText;

    public Image m_RowBGImage;
    public Color m_PlayerRowColorTint;

    public void SetRankNumber(int index)
    {
        // Writes the number as given, with no offset, unlike UpdateChampionshipDataUI, which adds
        // one.
        m_RankText.text = index.ToString();
    }
    
    public void UpdateChampionshipDataUI(ChampionshipPlayerData playerData)
    {
        m_WinCountText.text = playerData.winCount.ToString();
        m_TeamNameText.text = playerData.isPlayer ? CPlayerData.PlayerName : playerData.name;
        // ranking is zero-based here, so a ranking of 0 shows "1".
        m_RankText.text = (playerData.ranking + 1).ToString();

        // Highlight row if player
        if (playerData.isPlayer == true)
        {
            m_RowBGImage.color = m_PlayerRowColorTint;
        }
        else
        {
            m_RowBGImage.color = Color.white;
        }
    }
}
