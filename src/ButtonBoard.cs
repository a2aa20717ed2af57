/*
 * Drives one board-selection button. The public fields hold the board index, score, lock flag and
 * tutorial flag. SyncComponents pushes these into children under cmdSelect: the number label, the
 * score label, the lock overlay, Button3D and the DoSelectBoardAndLevel click handler. Each setter
 * stores its value and then resyncs. Start syncs only once, so a field changed directly stays
 * invisible until SyncComponents runs again.
 */
using UnityEngine;

public class ButtonBoard : MonoBehaviour {
	public int boardNum = 0;
	public int score = 0;
	public bool locked = false;
	public bool tutorial = false;
	
	// Use this for initialization
	public void Start () {
		SyncComponents();
	}
	
	/// <summary>
	/// Children are looked up by path on every call. A missing cmdSelect, txtNumBoard or txtScore
	/// throws, while cmdLock and Button3D are null-checked and optional.
	/// </summary>
	public void SyncComponents() {
		TextMesh txtNumBoard = (TextMesh)transform.Find("cmdSelect/txtNumBoard").GetComponent(typeof(TextMesh));
		// Shows the zero-based index as a one-based, two-digit number, so boardNum 4 displays
		// "05".
		txtNumBoard.text = (boardNum+1).ToString("00");
		
		DoSelectBoardAndLevel doSelectBoardAndLevel = (DoSelectBoardAndLevel)transform.Find("cmdSelect").GetComponent(typeof(DoSelectBoardAndLevel));
		doSelectBoardAndLevel.boardNum = boardNum;
		
		TextMesh txtScore = (TextMesh)transform.Find("cmdSelect/txtScore").GetComponent(typeof(TextMesh));
		// Tutorial takes priority over score. A score of 0 or less leaves the label's existing
		// text unchanged.
		if(tutorial) {
			txtScore.text = "Tutorial";
			txtScore.characterSize = 1.0f;	
		} else if(score > 0) {
			// Pads to at least three digits and adds group separators: 5 shows "005" and 12345
			// shows "12,345", with a culture-dependent separator.
			txtScore.text = score.ToString("#,000");
		}
		
		Transform cmdButtonLockTransform = transform.Find("cmdSelect/cmdLock"); 
		Button3D cmdButton3D = (Button3D)transform.Find("cmdSelect").GetComponent ("Button3D");
		// A locked board shows the lock overlay and disables the button script, and an unlocked
		// board does the reverse.
		if(!locked) {
			if(cmdButtonLockTransform != null)
				cmdButtonLockTransform.gameObject.active = false;
			if(cmdButton3D != null)
				cmdButton3D.enabled = true;
		} else {
			if(cmdButtonLockTransform != null)
				cmdButtonLockTransform.gameObject.active = true;
			if(cmdButton3D != null)
				cmdButton3D.enabled = false;			
	    }
	}
	
	
	public void SetScore(int val) {
		score = val;
		
		SyncComponents();
	}
	
	
	public void SetBoardNum(int val) {
		boardNum = val;
		
		SyncComponents();
	}
	
	public int GetBoardNum() {
		return boardNum;
	}
	
	public void SetLocked(bool val) {
		locked = val;
		
		SyncComponents();
	}
	
	public bool GetSetLocked() {
		return locked;
	}
	
	public void SetTutorial(bool val) {
		tutorial = val;
		
		SyncComponents();
	}
	
	public bool GetSetTutorial() {
		return tutorial;
	}
	
	/// <summary>
	/// Only forwards the flag to the click handler, and no resync follows because nothing visible
	/// changes.
	/// </summary>
	public void SetDoLoad(bool doLoad) {
		DoSelectBoardAndLevel doSelectBoardAndLevel = (DoSelectBoardAndLevel)transform.Find("cmdSelect").GetComponent(typeof(DoSelectBoardAndLevel));
		doSelectBoardAndLevel.doLoad = doLoad;		
	}
}
