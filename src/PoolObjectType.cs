/*
 * Keys for pooled objects: a projectile and several hit or explosion effects.
 */
using UnityEngine;

public enum PoolObjectType {
	none,
	slashHitFX,
	projectile,
	explosionFX,
	flameHitFX,
	rocketHitFX
}
