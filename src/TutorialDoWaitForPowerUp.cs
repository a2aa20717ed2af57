using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialDoWaitForPowerUp : MonoBehaviour {
	public GameObject[] messageTarget;
	public string message = "OnClick";
	private BallManager objBallManager;
	private bool waitingPowerUpFinish = false;
	private bool waitingRoundFinish = false;

	// Use this for initialization
	public virtual void Start () {
		if (GameObject.Find("GameManager"))
			objBallManager = GameObject.Find("GameManager").GetComponent<BallManager>();
	}
	public virtual IEnumerator DoWaitForPowerUp() {
		// Guards against overlapping waits; repeated calls while waiting do nothing.
		if (waitingPowerUpFinish)
			yield break;
		
		waitingPowerUpFinish = true;
		// Three nested stages: a power-up must become active, then its counter must drop to zero
		// with every special pin hit, then any balls left must be launched.
		while (waitingPowerUpFinish) {
			yield return null;
			if (objBallManager.GetPowerUpCounter() > 0) {
				while (waitingPowerUpFinish) {
					yield return null;
					// If the power-up ends before every special pin is hit, this stage keeps waiting.
					if (objBallManager.GetPowerUpCounter() == 0 && Globals.selectedBoardHittedPins[(int)tPinType.Special] == Globals.selectedBoardMaxPins[(int)tPinType.Special]) {
						if (objBallManager.HaveBallsToLaunch()) {
							while (waitingPowerUpFinish) {
								yield return null;
								if (!objBallManager.HaveBallsToLaunch()) {
									waitingPowerUpFinish = false;
								}
							}
						}
						waitingPowerUpFinish = false;
					}
				}
			}
		}
		
		// Only reached after the power-up stages finish; the message is sent when the following
		// round allows a new ball.
		StartCoroutine("DoWaitForPowerUpEndRound");
	}
	
	public virtual IEnumerator DoWaitForPowerUpEndRound() {
		if (waitingRoundFinish)
			yield break;
		
		waitingRoundFinish = true;
		while (true) {
			yield return null;
			if (objBallManager.CanThrowNewBall()) {
				break;
			}
		}
		DoSendMessage();
		waitingRoundFinish = false;
	}
	
	public virtual void DoSendMessage() {
		if (messageTarget.Length > 0) {
			foreach (GameObject objTarget in messageTarget) {
				objTarget.SendMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		} else {
			SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
