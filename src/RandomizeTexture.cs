/*
 * Assigns a random sprite from the list each time the object is enabled; the int Range excludes
 * its max, so any index from 0 to Count-1 can be picked.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomizeTexture : MonoBehaviour {
    #region Variables
    public SpriteRenderer m_Sprite;

    public List<Sprite> m_RandomSpriteList;
    #endregion

    #region Unity Methods
    private void OnEnable() {
        int randomIndex = UnityEngine.Random.Range(0, m_RandomSpriteList.Count);
        m_Sprite.sprite = m_RandomSpriteList[randomIndex];
    }
    #endregion
}
