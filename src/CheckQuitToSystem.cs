/*
 * Opens the quit-to-system screen when Escape is released.
 */
using UnityEngine;

public class CheckQuitToSystem : MonoBehaviour {
	private bool backPressed = false;
	
	// Update is called once per frame
	public void  Update () {
		// Acts on release rather than press, so holding the key triggers the screen only once.
		if(Input.GetKey(KeyCode.Escape)) {
			backPressed = true;
		} else if(backPressed == true) {
			backPressed = false;
			Globals.ShowScreen(tScreenType.ScreenQuitToSystem);
		}
	}
}
