/*
 * Drives a score panel that serves as a pause screen while a board is in play and as the result
 * screen once it is finished. DoReport (mid-board) freezes time and shows the per-pin tallies.
 * DoFinalReport (board finished) shows the same tallies and, when every target was hit, saves the
 * stats and unlocks the next board. Both save the screen-darken flag, and DoReport also saves the
 * time scale, so that Close can restore them before a short delayed hide that notifies the
 * receivers.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class FrameFinish : MonoBehaviour {
	private BallManager objBallManager;
	
	public GameObject[] messageReceivers;
	
	private bool prevScreenCanDarken = false;
	private float prevTimeScale = 1;
	private bool backPressed = false;
	private bool isShowingScores = false;
	private bool waitingForClose = false;
	
	public void Start () {
		// If no object named GameManager exists, objBallManager stays null.
		if(GameObject.Find("GameManager")) objBallManager = (BallManager)GameObject.Find("GameManager").GetComponent(typeof(BallManager));
		
		// Passing false for excludeRootObject also deactivates the root, so the panel starts fully
		// hidden.
		Show(false, false);
	}
	
	public void ProcessMessage (string strMessage) {
		// Each receiver gets the message name suffixed with this object's name, so "OnShow" on an
		// object named "Pause" calls "OnShow_Pause"; receivers lacking that method are skipped.
		foreach(GameObject objReceiver in messageReceivers)
			objReceiver.SendMessage(strMessage + "_" + gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
	
	public bool IsShowingScores () {
		return isShowingScores;
	}
	
	public void Update () {
		// The back key acts on release: holding it only sets the flag, and the first frame without
		// it triggers the close.
		if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)) {
			backPressed = true;
		} else if (backPressed) {
			// While a close is pending, the flag is kept, so a release during the delay is handled
			// once the coroutine clears waitingForClose.
			if(!waitingForClose) {
				backPressed = false;
				// Once the board is finished the back key does nothing, so the final report cannot
				// be dismissed this way.
				if(!objBallManager.IsBoardFinished()) Close();
			}
		}
	}
	
	public void Show(bool show, bool excludeRootObject) {
		foreach(Transform obj in transform.GetComponentsInChildren(typeof(Transform),true)) {
			// Close passes true so the root stays active; Unity cannot run the close coroutine on
			// an inactive object.
			if(!excludeRootObject || (excludeRootObject && obj.gameObject != gameObject)) {
				obj.gameObject.active = show;
			}
		}
		
		if(show) {
			foreach(ObjPin cmdPin in transform.GetComponentsInChildren(typeof(ObjPin),true)) {
				cmdPin.updateType();
			}
			
			// Just in case
			waitingForClose = false;
			System.GC.Collect();
		}
	}
	
	public void Close () {
		// Stops a second close from starting another coroutine during the 0.25 s delay.
		if(waitingForClose) return;
		
		waitingForClose = true;
		
		// Restores the scale saved by DoReport and resets the saved value to 1, so a later Close
		// with no paused report runs at normal speed.
		Time.timeScale = prevTimeScale;
		prevTimeScale = 1;
		Show(false, true);
		Globals.SetAppScreenCanDarken(prevScreenCanDarken);
		
		// The time scale is restored before this starts because WaitForSeconds counts scaled time
		// and would never finish at scale 0.
		StartCoroutine(PostSetShowingScores());
	}
	
	public IEnumerator PostSetShowingScores () {
		yield return new WaitForSeconds (0.25f);
		isShowingScores = false;	
		waitingForClose = false;
		// The root is deactivated only after the delay, and receivers hear OnClose after that.
		gameObject.active = false;	
		
		ProcessMessage("OnClose");
	}
	
	public void DoReport(int score, int stars) {
		// Pausing applies only mid-board, and setting the scale to 0 halts scaled time until
		// Close.
		if(objBallManager.IsBoardFinished()) return;
		
		isShowingScores = true;
		ProcessMessage("OnShow");
		prevTimeScale = Time.timeScale;
		Time.timeScale = 0;
		prevScreenCanDarken = Globals.GetAppScreenCanDarken();
		Globals.SetAppScreenCanDarken(true);
		
		MakeScreen(score, stars);
		
		// MakeScreen has just activated every child, so the pause mode hides the advance button,
		// final title and new-record label again.
		Transform btn = transform.Find("cmdAdvance");
		btn.gameObject.active = false;
		btn = transform.Find("cmdBackToGame");
		btn.gameObject.active = true;
		Transform lbl = transform.Find("Labels/lblTitleFinal");
		lbl.gameObject.active = false;
		lbl = transform.Find("Labels/lblTotalNewRecord");
		lbl.gameObject.active = false;
	}
	
	public void DoFinalReport(int score, int ballsUsed, int stars) {
		// The final report leaves the time scale untouched, unlike DoReport.
		if(!objBallManager.IsBoardFinished()) return;
		
		isShowingScores = true;
		ProcessMessage("OnShow");
		prevScreenCanDarken = Globals.GetAppScreenCanDarken();
		Globals.SetAppScreenCanDarken(true);
		
		MakeScreen(score, stars);
		
		// Hides the pause-only controls that MakeScreen reactivated.
		Transform btn = transform.Find("cmdBackToGame");
		btn.gameObject.active = false;
		btn = transform.Find("cmdClose");
		btn.gameObject.active = false;
		btn = transform.Find("Labels/lblTitlePause");
		btn.gameObject.active = false;
		
		// The best result is saved and the next board unlocked only when every target was hit.
		if(Globals.selectedBoardHittedPins[(int)tPinType.Target] == Globals.selectedBoardMaxPins[(int)tPinType.Target]) {
			Transform lbl = transform.Find("Labels/lblTotalNewRecord");
			
			// The best score is read before SetCurrentBoardStats writes the new one, so the label
			// shows only when the score strictly beats the old best.
			lbl.gameObject.active = score > Globals.GetCurrentBoardBestScore();
			
			Globals.SetCurrentBoardStats(score, ballsUsed, stars);
			Globals.SaveCurrentBoardStats();
			Globals.UnlockNextBoard(false);
			
			btn = transform.Find("cmdAdvance");
			btn.gameObject.active = true;
		} else {
			Transform lbl = transform.Find("Labels/lblTotalNewRecord");
			
			lbl.gameObject.active = false;
			btn = transform.Find("cmdAdvance");
			btn.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// Activates every child and fills the tallies per pin type as "hit/max", such as 7/10.
	/// </summary>
	public void MakeScreen(int score, int stars) {
		TextMesh txtMeshScore;
		// Children are matched by exact object name; any other name is activated but gets no text.
		foreach(Transform obj in transform.GetComponentsInChildren(typeof(Transform),true)) {
			obj.gameObject.active = true;
			
			if(obj.gameObject.name == "txtTarget") {
				txtMeshScore = (TextMesh)obj.gameObject.GetComponent(typeof(TextMesh));
				txtMeshScore.text = String.Empty + Globals.selectedBoardHittedPins[(int)tPinType.Target] + "/" + Globals.selectedBoardMaxPins[(int)tPinType.Target];
			} else if(obj.gameObject.name == "txtMult") {
				txtMeshScore = (TextMesh)obj.gameObject.GetComponent(typeof(TextMesh));
				txtMeshScore.text = String.Empty + Globals.selectedBoardHittedPins[(int)tPinType.Multiplier] + "/" + Globals.selectedBoardMaxPins[(int)tPinType.Multiplier];
			} else if(obj.gameObject.name == "txtBonus") {
				txtMeshScore = (TextMesh)obj.gameObject.GetComponent(typeof(TextMesh));
				txtMeshScore.text = String.Empty + Globals.selectedBoardHittedPins[(int)tPinType.Bonus] + "/" + Globals.selectedBoardMaxPins[(int)tPinType.Bonus];
			} else if(obj.gameObject.name == "txtSpecial") {
				txtMeshScore = (TextMesh)obj.gameObject.GetComponent(typeof(TextMesh));
				txtMeshScore.text = String.Empty + Globals.selectedBoardHittedPins[(int)tPinType.Special] + "/" + Globals.selectedBoardMaxPins[(int)tPinType.Special];
			} else if(obj.gameObject.name == "txtCommon") {
				txtMeshScore = (TextMesh)obj.gameObject.GetComponent(typeof(TextMesh));
				txtMeshScore.text = String.Empty + Globals.selectedBoardHittedPins[(int)tPinType.Common] + "/" + Globals.selectedBoardMaxPins[(int)tPinType.Common];
			} else if(obj.gameObject.name == "txtRemainBalls") {
				txtMeshScore = (TextMesh)obj.gameObject.GetComponent(typeof(TextMesh));
				// Remaining balls and end pot come from the BallManager rather than the per-type
				// pin arrays.
				txtMeshScore.text = String.Empty + objBallManager.GetRemainBallsScore();
			} else if(obj.gameObject.name == "txtEndPot") {
				txtMeshScore = (TextMesh)obj.gameObject.GetComponent(typeof(TextMesh));
				txtMeshScore.text = String.Empty + objBallManager.GetEndPot();
			} else if(obj.gameObject.name == "txtTotal") {
				txtMeshScore = (TextMesh)obj.gameObject.GetComponent(typeof(TextMesh));
				txtMeshScore.text = String.Empty + score;
			}
		}
		// Pins are refreshed only after all children are active.
		foreach(ObjPin cmdPin in transform.GetComponentsInChildren(typeof(ObjPin),true)) {
			cmdPin.updateType();
		}
	}
}
