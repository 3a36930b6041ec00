using UnityEngine;

[System.Serializable]
public class ChampionshipPlayerData : System.IComparable<ChampionshipPlayerData>
{
    private PlayerCustomPlayfabData playfabData;
    public string name;
    public string playfabID;
    public int winCount;
    public int ranking;
    public bool isPlayer;

    /// <summary>
    /// Higher win counts sort first. Ties return 0, and List.Sort does not keep their order.
    /// </summary>
    public int CompareTo(ChampionshipPlayerData other)
    {
        // A follows B
        if (this.winCount < other.winCount)
        {
            return 1;
        }
        // A precedes B
        if (this.winCount > other.winCount)
        {
            return -1;
        }
        // A and B are the same
        return 0;
    }
}
