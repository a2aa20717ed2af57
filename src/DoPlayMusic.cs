using UnityEngine;

public class DoPlayMusic : MonoBehaviour {
	public tMusicType music;
	
	// Use this for initialization
	public void Start () {
		// Plays in Start, so the track begins when the scene loads.
		Globals.PlayMusic(music);
	}
}
