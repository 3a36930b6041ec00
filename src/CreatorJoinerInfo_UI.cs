/*
 * Drives one player row in a join list: Init keeps the owning screen, shows the row, stores the
 * player's id and name, and fills the name text. The accept and decline buttons then pass the
 * stored id to that screen, so Init must run before either is pressed. Disable only hides the row
 * and keeps the stored values.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CreatorJoinerInfo_UI : MonoBehaviour
{
    public string m_PlayfabID;
    public string m_PlayerName;

    public GameObject m_Group;

    TagTeamScreen_UI m_TagTeamScreen;

    public TextMeshProUGUI m_PlayerNameText;
    public Image m_RowBGImage;

    public Color m_PlayerRowColorTint;

    public void OnPressAccept()
    {
        m_TagTeamScreen.OnPressCreatorAcceptMember(m_PlayfabID);
    }

    public void OnPressDecline()
    {
        m_TagTeamScreen.OnPressCreatorDeclineMember(m_PlayfabID);
    }

    public void Init(string PlayfabID, string PlayerName, TagTeamScreen_UI TagTeamScreen)
    {
        m_TagTeamScreen = TagTeamScreen;
        m_Group.SetActive(true);
        m_PlayfabID = PlayfabID;
        m_PlayerName = PlayerName;

        // Set UI
        m_PlayerNameText.text = m_PlayerName;
    }

    public void Disable()
    {
        m_Group.SetActive(false);
    }
}
