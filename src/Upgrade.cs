/*
 * Holds references to two screens and a list of gained parts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Upgrade : MonoBehaviour
{
    public GameObject m_OpenScreen;
    public GameObject m_HideScreen;
    public List<BasePartDataStruct> m_PartGainList;

}
