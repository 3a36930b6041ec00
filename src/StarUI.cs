/*
 * Shows a star rating by activating one of several star groups and tinting every star image with a
 * tier colour.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

// For Quick Display Top, Bottom Star Group
public class StarUI : MonoBehaviour
{
    public List<GameObject>             m_StarGroup;
    public List<Color>                  m_ColorList;
    
    public List<Image>                  m_StarImages;

    private void Awake()
    {
        HideAllGroup();
    }
    /// <summary>
    /// The amount is 1-based. After subtracting one, the remainder by 5 picks the group and the
    /// quotient picks the colour, so 8 gives group 2 and colour 1.
    /// </summary>
    public void SetStarUIAmount(int amount, int partGrade)
    {
        amount -= 1;

        int innerIndex = amount % 5;
        int outerIndex = amount / 5;

        HideAllGroup();
        m_StarGroup[innerIndex].SetActive(true);

        for (int i = 0; i < m_StarImages.Count; ++i)
        {
            m_StarImages[i].color = m_ColorList[outerIndex];
        }
        
    }
    private void HideAllGroup()
    {
        for (int i = 0; i < m_StarGroup.Count; ++i)
        {
            m_StarGroup[i].SetActive(false);
        }
    }
}
