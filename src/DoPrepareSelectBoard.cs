/*
 * On click, stores the frame's level and board, each converted from one-based to zero-based, then
 * opens the board select scene.
 */
using UnityEngine;

public class DoPrepareSelectBoard : MonoBehaviour {
	public FrameLevel frameLevel;
	
	public void OnClick () {
		Globals.SetSelectedLevel(frameLevel.GetLevelNumber()-1);
		Globals.SetSelectedBoard(frameLevel.GetCurrentBoard()-1);
		Application.LoadLevel("3_BoardSelect");
	}
}
