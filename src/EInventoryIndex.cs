using UnityEngine;

// this is now used throughout the game, equipping things, saving and loding
// be VERY careful with configs as the data is loaded with reference to the index values
public enum EInventoryIndex
{
	/// <summary>
	/// The order differs from EPartSlot, so values cannot be cast between the two.
	/// </summary>
	Main,
	Weapon,
	Core,
	Head,
	Arm,
	Leg,
	Chip
}
