/*
 * Sort orders, as ascending and descending pairs for HP, attack, energy, level, index and stars.
 */
using UnityEngine;

public enum ESortMethod
{
	None,
	HP_Ascending,
	HP_Descending,
	Atk_Ascending,
	Atk_Descending,
	Energy_Ascending,
	Energy_Descending,
	Level_Ascending,
	Level_Descending,
	Index_Ascending,
	Index_Descending,
	Stars_Ascending,
	Stars_Descending
}
