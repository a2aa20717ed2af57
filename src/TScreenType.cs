/*
 * Menu screen choices; ScreenNone is zero, the enum default.
 */
using UnityEngine;

[System.Serializable]
public enum tScreenType {
	ScreenNone = 0,
	ScreenAbout = 1,
	ScreenOptions = 2,
	ScreenQuitToMainMenu = 3,
	ScreenQuitToSystem = 4
}
