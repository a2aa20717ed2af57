/*
 * On click, starts loading levelToLoad in the background, and the returned operation is not kept.
 */
using UnityEngine;

public class DoLoadLevelAsync : MonoBehaviour {
	public string levelToLoad = null;
	
	public void OnClick () {
		Application.LoadLevelAsync(levelToLoad);
	}
}
