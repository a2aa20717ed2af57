/*
 * Two button highlight states; Normal is zero, the enum default.
 */
using UnityEngine;

[System.Serializable]
public enum tButtonHighlightType {
	Normal = 0,
	Selected = 1
}
