using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The arena's pools of projectiles and hit effects. An inactive object of the asked type is reused;
/// when there is none, the pool grows by one copy of its prefab. The pooled objects live under this
/// object, so they go with the scene.
/// </summary>
public class PoolingManager : MonoBehaviour
{
    private static PoolingManager m_Instance;

    public GameObject m_ProjectilePrefab;
    public PoolFX_ScriptableObject m_PoolFX;

    private Dictionary<PoolObjectType, List<GameObject>> m_Pools = new Dictionary<PoolObjectType, List<GameObject>>();

    void Awake()
    {
        m_Instance = this;
    }

    /// <summary>
    /// Returns the pooled object placed and activated, or null for a type with no prefab (none).
    /// </summary>
    public static GameObject ActivateObject(PoolObjectType objectType, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject prefab = m_Instance.GetPrefab(objectType);

        if (prefab == null)
        {
            return null;
        }

        List<GameObject> pool;
        if (!m_Instance.m_Pools.TryGetValue(objectType, out pool))
        {
            pool = new List<GameObject>();
            m_Instance.m_Pools[objectType] = pool;
        }

        // Anything destroyed since (an effect that destroys itself) leaves the pool.
        pool.RemoveAll(pooled => pooled == null);

        GameObject pooledObject = pool.Find(pooled => !pooled.activeSelf);
        if (pooledObject == null)
        {
            pooledObject = Instantiate(prefab, m_Instance.transform);
            pooledObject.SetActive(false);
            pool.Add(pooledObject);
        }

        pooledObject.transform.parent = parent ? parent : m_Instance.transform;
        pooledObject.transform.position = position;
        pooledObject.transform.rotation = rotation;
        pooledObject.SetActive(true);

        return pooledObject;
    }

    GameObject GetPrefab(PoolObjectType objectType)
    {
        switch (objectType)
        {
            case PoolObjectType.projectile:
                return m_ProjectilePrefab;
            case PoolObjectType.slashHitFX:
                return m_PoolFX.m_SlashHitFXPrefab;
            case PoolObjectType.explosionFX:
                return m_PoolFX.m_ExplosionFXPrefab;
            case PoolObjectType.flameHitFX:
                return m_PoolFX.m_FlameHitFXPrefab;
            case PoolObjectType.rocketHitFX:
                return m_PoolFX.m_RocketHitFXPrefab;
            default:
                return null;
        }
    }
}
