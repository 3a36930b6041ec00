/*
 * Head variants; the zero value None is what an unset field holds.
 */
using UnityEngine;

public enum EHead
{
	None,
	Medium,
	Heavy,
	Light,
	Bumblebee
}
