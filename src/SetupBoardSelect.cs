/*
 * Builds the board selection grid: for each Globals.levelsInfo entry it clones the frame prefab
 * under FrameScroll and sets its number, board count, lock state and current board.
 */
using UnityEngine;

[System.Serializable]
public class SetupBoardSelect : MonoBehaviour {
	public GameObject frameBoardSelect;
	public int frameRows = 4;
	public float frameHeightStep = 7f;
	public float frameWidthStep = 23.8f;

	// Use this for initialization
	public virtual void Start () {
		//Temporal hack
		if (!GameObject.Find("Globals"))
			return;
			
		if (frameBoardSelect == null)
			return;
		
		Transform frameBoardsScroll = transform.Find("FrameScroll");
		GameObject newFrame;
		FrameLevel objFrameLevel;
		for (int i = 0; i < Globals.levelsInfo.Length; i++) {
			// Integer division fills a column before moving right: with frameRows 4, index 5 gives
			// column 1, row 1, offset (23.8, -7, 0).
			newFrame = Instantiate(frameBoardSelect, frameBoardsScroll.transform.position + new Vector3(frameWidthStep * Mathf.Floor(i / frameRows), -frameHeightStep * (i % frameRows), 0), Quaternion.identity) as GameObject;
			objFrameLevel = newFrame.GetComponent<FrameLevel>();

			newFrame.transform.parent = frameBoardsScroll.transform;
			objFrameLevel.SetLevelNumber(i + 1);
			objFrameLevel.maxBoards = Globals.levelsInfo[i].boards.Length;
			objFrameLevel.locked = !Globals.levelsInfo[i].levelUnlocked;
			// Scanning backwards picks the highest unlocked board; with none unlocked,
			// SetCurrentBoard is never called.
			for (int j = Globals.levelsInfo[i].boards.Length - 1; j >= 0; j--) {
				if (Globals.levelsInfo[i].boards[j].boardUnlocked) {
					objFrameLevel.SetCurrentBoard(j + 1);
					break;
				}
			}
		}
	}
}
