/*
 * On click, synchronously loads the scene named levelToLoad, replacing the current scene.
 */
using UnityEngine;

public class DoLoadLevel : MonoBehaviour {
	public string levelToLoad = null;
	
	public void OnClick () {
		Application.LoadLevel(levelToLoad);
	}
}
