/*
 * Music track choices; None is zero, the enum default.
 */
using UnityEngine;

[System.Serializable]
public enum tMusicType {
	None = 0,
	MainMenu = 1,
	Credits = 2,
	GameOver = 3,
	InGame01 = 4
}
