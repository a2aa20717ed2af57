/*
 * Three pot kinds numbered zero to two; NormalPot is default.
 */
using UnityEngine;

[System.Serializable]
public enum tPotType {
	NormalPot = 0,
	DoublePot = 1,
	ExtraBallPot = 2
}
