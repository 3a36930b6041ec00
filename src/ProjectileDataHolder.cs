/*
 * Tags a projectile prefab with the pooled effect type that Projectile spawns when the shot ends.
 */
using UnityEngine;

public class ProjectileDataHolder : MonoBehaviour
{
    public PoolObjectType m_HitFX;
}
