/*
 * A row in a list of tag teams that the player can ask to join. Init binds the row to a PlayFab
 * shared group ID, a team name and the owning TagTeamScreen_UI, and it picks the starting button
 * state from CPlayerData.m_JoinedTeamIdList. Join and cancel each update server-side group
 * membership, tell the owning screen, and swap which button pair is visible. Init must run before
 * either button handler, because both use m_TagTeamScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FindTagTeamInfo_UI : MonoBehaviour 
{
	public string m_PlayfabGroupID;
	public string m_TeamName;
	public GameObject m_Group;
	/// <summary>
	/// Owning screen, assigned only in Init, which both press handlers notify.
	/// </summary>
	private TagTeamScreen_UI m_TagTeamScreen;

	public Button m_JoinBtn;
	public TextMeshProUGUI m_JoinText;
	public Button m_CancelBtn;
	public TextMeshProUGUI m_CancelText;

	public TextMeshProUGUI m_TeamNameText;

	public Image m_RowBGImage;
	public Color m_PlayerRowColorTint;


	/// <summary>
	/// Adds the local player to this group on the server and reports the request to the owning
	/// screen. It then shows the cancel state, so the player can take the request back.
	/// </summary>
	public void OnPressJoinTeam()
	{
		PlayFabFriendGroup.AddSharedGroupMembersServer(m_PlayfabGroupID, PlayFabLogin.m_PlayerPlayFabID);
		m_TagTeamScreen.OnPressJoinTeam(m_PlayfabGroupID);
		ShowPending();
	}

	/// <summary>
	/// Reverses OnPressJoinTeam: removes the player from the shared group, tells the screen, and
	/// shows the join button again.
	/// </summary>
	public void OnPressCancelTeam()
	{
		PlayFabFriendGroup.RemoveSharedGroupMembersServer(m_PlayfabGroupID, PlayFabLogin.m_PlayerPlayFabID);
		m_TagTeamScreen.OnPressCancelTeam(m_PlayfabGroupID);
		ShowNormal();
	}

	/// <summary>
	/// Join state: only the join button and its label are visible, so exactly one action is offered
	/// at a time.
	/// </summary>
	private void ShowNormal()
	{
		m_JoinBtn.gameObject.SetActive(true);
		m_JoinText.gameObject.SetActive(true);
		m_CancelBtn.gameObject.SetActive(false);
		m_CancelText.gameObject.SetActive(false);
	}

	private void ShowPending()
	{
		m_JoinBtn.gameObject.SetActive(false);
		m_JoinText.gameObject.SetActive(false);
		m_CancelBtn.gameObject.SetActive(true);
		m_CancelText.gameObject.SetActive(true);
	}


	/// <summary>
	/// Reactivates m_Group, which Disable hides, so a pooled row can be reused for a new team.
	/// </summary>
	public void Init(string PlayfabGroupID, string TeamName, TagTeamScreen_UI TagTeamScreen)
	{
		m_TagTeamScreen = TagTeamScreen;
		m_Group.SetActive(true);
		m_PlayfabGroupID = PlayfabGroupID;
		m_TeamName = TeamName;
		m_TeamNameText.text = m_TeamName;

		// A team already in the joined list starts in the pending state and refreshes its shared
		// group data. A null or empty list falls through to the join state.
		if (CPlayerData.m_JoinedTeamIdList != null && CPlayerData.m_JoinedTeamIdList.Count > 0 && CPlayerData.m_JoinedTeamIdList.Contains(m_PlayfabGroupID))
		{
			PlayFabFriendGroup.GetSharedGroupData(m_PlayfabGroupID);
			ShowPending();
		}
		else
		{
			ShowNormal();
		}
	}


	public void Disable()
	{
		m_Group.SetActive(false);
	}


	/// <summary>
	/// Overwrites the name set in Init. The player's own team gets m_PlayerRowColorTint and every
	/// other row is reset to white, so reused rows lose any old tint.
	/// </summary>
	public void UpdateTagTeamDataUI(TagTeamData tagTeamData)
	{
		m_TeamNameText.text = tagTeamData.name;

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
