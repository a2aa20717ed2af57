/*
 * Watches Escape or Menu every frame in a coroutine and, once the key is released, asks the
 * scene's BallManager to show scores.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class QuitApp : MonoBehaviour {
	private bool backPressed = false;
	private bool menuPressed = false;
	//
	private BallManager objBallManager;

	public virtual void Start () {
	    StartCoroutine("CustomUpdate");
	    objBallManager = GameObject.Find("GameManager").GetComponent<BallManager>();
	}
    
    public virtual IEnumerator CustomUpdate () {
		while (true) {
			if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)) {
				// Waiting for release makes one press call ShowScores once instead of on every
				// held frame.
				while (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))    // Stay in loop while on same button
					yield return null;
				if (objBallManager != null)
                    objBallManager.ShowScores();
			}
	        yield return null;
		}
	}
}
