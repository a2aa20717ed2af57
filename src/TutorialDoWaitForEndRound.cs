/*
 * Once DoWaitForEndRound runs as a coroutine, waits until BallManager allows a new ball, then
 * sends the message to each target, or to itself when none.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialDoWaitForEndRound : MonoBehaviour {
	public GameObject[] messageTarget;
	public string message = "OnClick";
	private BallManager objBallManager;
	private bool waitingRoundFinish = false;
	
	// Use this for initialization
	public virtual void Start () {
		if (GameObject.Find("GameManager"))
			objBallManager = GameObject.Find("GameManager").GetComponent<BallManager>();
	}
	public virtual IEnumerator DoWaitForEndRound() {
		// Flag stops a second concurrent wait from sending a duplicate message.
		if (waitingRoundFinish)
			yield break;
		
		waitingRoundFinish = true;
		while (true) {
			// Yielding first means the check runs on the next frame at earliest.
			yield return null;
			if (objBallManager.CanThrowNewBall()) {
				DoSendMessage();
				break;
			}
		}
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
