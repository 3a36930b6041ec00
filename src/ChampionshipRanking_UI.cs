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
        m_RankText.text = index.ToString();
    }
    
    public void UpdateChampionshipDataUI(ChampionshipPlayerData championshipPlayerDataData)
    {
        m_WinCountText.text = championshipPlayerDataData.winCount.ToString();
        m_TeamNameText.text = championshipPlayerDataData.isPlayer ? CPlayerData.PlayerName : championshipPlayerDataData.name;
        // ranking is zero-based; for example, a ranking of 0 is shown as "1".
        m_RankText.text = (championshipPlayerDataData.ranking + 1).ToString();

        // Highlight row if player
        if (championshipPlayerDataData.isPlayer == true)
        {
            m_RowBGImage.color = m_PlayerRowColorTint;
        }
        else
        {
            // Rows get reused, so non-player rows must be reset to white to clear an earlier
            // highlight.
            m_RowBGImage.color = Color.white;
        }
    }
}
