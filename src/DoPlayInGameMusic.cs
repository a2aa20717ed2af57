using UnityEngine;

public class DoPlayInGameMusic : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		// The guard avoids modulo by zero. With 3 tracks, board 4 plays the track after InGame01,
		// so in-game tracks must be consecutive in the enum.
		if(Globals.GetNumBoardMusics() != 0)
			Globals.PlayMusic((tMusicType)((int)(tMusicType.InGame01) + Globals.GetSelectedBoard() % Globals.GetNumBoardMusics()));
	}
}
