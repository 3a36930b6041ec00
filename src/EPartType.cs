/*
 * Part kinds of sword, hammer and shield, with None as zero.
 */
using UnityEngine;

public enum EPartType
{
	None,
	Sword,
	Hammer,
	Shield
}
