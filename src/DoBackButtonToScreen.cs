/*
 * Loads the scene named in sceneToBack when Escape is released. Because it acts on release, a held
 * key causes only one load.
 */
using UnityEngine;

public class DoBackButtonToScreen : MonoBehaviour {
	public string sceneToBack = null;
	private bool backPressed = false;
	
	// Update is called once per frame
	public void  Update () {
		if(Input.GetKey(KeyCode.Escape)) {
			backPressed = true;
		} else if(backPressed == true) {
			backPressed = false;
			Application.LoadLevel(sceneToBack);
		}
	}
}
