/*
 * Stores a reset flag in PlayerPrefs, then calls CPlayerData.ResetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetGame : MonoBehaviour
{
    public void ResetGameData()
    {
        PlayerPrefs.SetInt("ResetGame", 1);
        CPlayerData.ResetData();
    }
}
