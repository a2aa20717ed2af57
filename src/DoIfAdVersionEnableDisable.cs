/*
 * At Awake, activates this object only when doEnable matches the ad-version state. With doEnable
 * true it shows only in ad builds, and with doEnable false only in other builds.
 */
using UnityEngine;

public class DoIfAdVersionEnableDisable : MonoBehaviour {
	public bool doEnable = false;
	
	// Use this for initialization
	public void Awake () {
		// Either the method or the field can mark the ad version.
		if(Globals.IsAdVersion() || Globals.isAdVersion) {
			gameObject.active = doEnable;
		} else {
			gameObject.active = !doEnable;
		}
	}
}
