/*
 * Singleton MonoBehaviour whose Start and Awake do nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using static CGloablDelegate;

public class CPartsManager : CSingleton<CPartsManager>
{
    void Start()
    {
    }
    void Awake()
    {
    }
}
