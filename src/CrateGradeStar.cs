/*
 * Rolls a grade-star value near a tier and derives its display grade and star count from it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct CrateGradeStar 
{
    public int m_GradeStar;
    // For UI
    public int m_Grade;
    public int m_Stars;

    // tier minus the reductive
    public void RandomizeGradeStar(int tier, int tierMinReduction = 4)
    {
        // Integer Random.Range excludes the max, so tier 10 gives 6 to 10; tier 2 gives -2 to 2,
        // which the clamp then raises to 1.
        m_GradeStar = Random.Range(tier - tierMinReduction, tier + 1);
        m_GradeStar = Mathf.Clamp(m_GradeStar, 1, 100);

        m_Grade = CPlayerData.CalculatePartGradeForumla(m_GradeStar);
        m_Stars = CPlayerData.CalculatePartStarForumla(m_GradeStar);
        Debug.Log("Grade : " + m_Grade + " Star : " + m_Stars
                  + " GradeStar : " + m_GradeStar + " Tier : "+tier);
    }
}
