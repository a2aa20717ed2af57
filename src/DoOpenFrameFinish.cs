/*
 * On click, asks the assigned BallManager to show scores, and does nothing if none is set.
 */
using UnityEngine;

public class DoOpenFrameFinish : MonoBehaviour {
	public BallManager objBallManager;
	
	public void OnClick () {
		if(objBallManager != null) {
			objBallManager.ShowScores();
		}
	}
}
