/*
 * Pin kinds; their integer values index the Globals pin-count arrays.
 */
using UnityEngine;

[System.Serializable]
public enum tPinType {
	Undefined = 0,
	Common = 1,
	Target = 2,
	Multiplier = 3,
	Special = 4,
	Bonus = 5
}
