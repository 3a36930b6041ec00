/*
 * Screen identifiers: top-level screens plus one inventory screen per part category.
 */
using UnityEngine;


public enum 
EScreen {

	None,
	MainMenu,
	Inventory,
	Championship,
	Shop,
	Option,
	ChampTierMap,
	InventoryHead,
	InventoryCore,
	InventoryArm,
	InventoryLeg,
	InventoryWeapon,
	InventoryChip,
}
