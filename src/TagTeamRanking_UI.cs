/*
 * One row of a tag team ranking table: it shows a rank number, the win count and the team name,
 * and it tints the row when the team belongs to the player.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TagTeamRanking_UI : MonoBehaviour 
{
	public TextMeshProUGUI m_RankText;
	public TextMeshProUGUI m_WinCountText;
	public TextMeshProUGUI m_TeamNameText;
	public Image m_RowBGImage;
	public Color m_PlayerRowColorTint;


	/// <summary>
	/// The caller chooses the numbering base; the index is shown exactly as given.
	/// </summary>
	public void SetRankNumber(int index)
	{
		m_RankText.text = index.ToString();
	}


	public void UpdateTagTeamDataUI(TagTeamData tagTeamData)
	{
		m_WinCountText.text = tagTeamData.winCount.ToString();
		m_TeamNameText.text = tagTeamData.name;
		
		// Every row's colour is set on each update, white for others, so a recycled row never
		// keeps the player tint.
		if (tagTeamData.isPlayer == true)
		{
			m_RowBGImage.color = m_PlayerRowColorTint;
		}
		else
		{
			m_RowBGImage.color = Color.white;
		}
	}
}
