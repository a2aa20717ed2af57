/*
 * On click, asks Globals to show the screen chosen in the screen field.
 */
using UnityEngine;

public class DoScreen : MonoBehaviour {
	
	public tScreenType screen;
	
	public void OnClick () {
		Globals.ShowScreen(screen);
	}
}
