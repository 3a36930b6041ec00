/*
 * Asset holding the slash, explosion, flame and rocket hit effect prefabs, assigned in the
 * inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 2)]
public class PoolFX_ScriptableObject : ScriptableObject
{
    public GameObject m_SlashHitFXPrefab;

    public GameObject m_ExplosionFXPrefab;

    public GameObject m_FlameHitFXPrefab;

    public GameObject m_RocketHitFXPrefab;
}
