/// <summary>
/// A backend player: PlayFab ID and display name.
/// </summary>
[System.Serializable]
public class PlayerCustomPlayfabData
{
    public string playfabID;
    public string playerName;
}
