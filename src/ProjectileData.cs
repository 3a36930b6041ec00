/*
 * Serializable projectile tuning: speed, fire rate, an integer move type and a duration.
 */
using UnityEngine;

[System.Serializable]
public struct ProjectileData {
	public float speed;
	public float fireRate;
	public int moveType;
	public float duration;
}
