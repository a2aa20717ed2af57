/*
 * On click, stores the frame's level and board as zero-based indices, one less than FrameLevel
 * reports, and loads the game scene directly.
 */
using UnityEngine;

public class DoSelectLevelAndLoad : MonoBehaviour {
	public FrameLevel frameLevel;
	
	public void OnClick () {
		Globals.SetSelectedLevel(frameLevel.GetLevelNumber()-1);
		Globals.SetSelectedBoard(frameLevel.GetCurrentBoard()-1);
		Application.LoadLevel("4_2D Game");
	}
}
