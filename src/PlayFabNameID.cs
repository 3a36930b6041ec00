/// <summary>
/// A tag-team applicant: PlayFab ID, and the display name once the profile has arrived.
/// </summary>
public class PlayFabNameID
{
    public string playfabID;
    public string playerName;
}
