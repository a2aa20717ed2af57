/*
 * On click, hands off to Globals to advance to the next board and load it.
 */
using UnityEngine;

public class DoAdvanceLevelAndLoad : MonoBehaviour {
	
	public void OnClick () {
		Globals.AdvanceToNextBoardAndLoad();
	}
}
