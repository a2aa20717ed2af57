/*
 * Button sound cues; None is zero, the enum default value.
 */
using UnityEngine;

[System.Serializable]
public enum tSoundGUI {
	None = 0,
	ButtonGo = 1,
	ButtonBack = 2,
	ButtonToggle = 3,
	ButtonSlide = 4,
	ButtonAlert = 5,
	ButtonPowerUp = 6,
	ButtonTurnCannon = 7,
	ButtonShoot = 8
}
