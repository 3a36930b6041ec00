/*
 * A serializable team record whose CompareTo orders teams by winCount descending, so sorting puts
 * the most wins first; ties compare equal, ignoring name and isPlayer.
 */
using UnityEngine;

[System.Serializable]
public struct TagTeamData : System.IComparable<TagTeamData>
{
    public string name;
    public int winCount;
    public bool isPlayer;

    public int CompareTo(TagTeamData other)
    {
        if (this.winCount < other.winCount)
        {
            return 1;
        }
        
        if (this.winCount > other.winCount)
        {
            return -1;
        }

        return 0;
    }
}
