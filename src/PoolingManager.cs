using UnityEngine;

/// <summary>
/// Pooled projectiles and hit effects (TEMPORARY SKELETON: issue "Arena fights" writes it).
/// </summary>
public class PoolingManager : MonoBehaviour
{
    public static GameObject ActivateObject(PoolObjectType objectType, Vector3 position, Quaternion rotation, Transform parent)
    {
        return null;
    }
}
