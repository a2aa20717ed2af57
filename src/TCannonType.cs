/*
 * Three cannon modes with explicit values zero to two.
 */
using UnityEngine;

[System.Serializable]
public enum tCannonType {
	LookTo = 0,
	TopSlideHard = 1,
	TopSlideMagnetic = 2
}
