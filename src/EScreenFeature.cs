using UnityEngine;

/// <summary>
/// None at zero means that by default no feature is requested.
/// </summary>
public enum EScreenFeature {
	None,
	OpenScreen,
	CloseScreen,
	MainFeature1, // forward feature, battle UI
	MainFeature2, // enlarge show 1st model and feature, battle UI
	SideFeature1, // maintain with text info, battle UI
	SideFeature2, // maintain without text info, battle UI
	SideFeature3, // maintain with zoom, text info
}
