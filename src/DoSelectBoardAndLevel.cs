/*
 * On click, selects boardNum within the currently selected level, but only if that board is
 * unlocked, and loads the game scene when doLoad is set. ButtonBoard writes both fields, and
 * locked boards ignore the click.
 */
using UnityEngine;

public class DoSelectBoardAndLevel : MonoBehaviour {
	public int boardNum = 0;
	public bool doLoad = false;
	
	public void OnClick () {
		if(Globals.levelsInfo[Globals.GetSelectedLevel()].boards[boardNum].boardUnlocked) {
			Globals.SetSelectedBoard(boardNum);
			if(doLoad)
				Application.LoadLevel("4_2D Game");
		}
	}
}
