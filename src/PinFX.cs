/*
 * Turns pin hit events into effects through the scene's FxManager. A first hit plays a full-volume
 * scoring sound, plays an impact sound scaled by velocity, and scores the pin. Later hits play
 * only the impact sound, and a winner hit forwards OnWinnerHit. Start finds the managers by object
 * name.
 */
using UnityEngine;

[System.Serializable]
public class PinFX : MonoBehaviour 
{
	Globals myGlobals;
	BallManager myBallManager;
	FxManager myFxManager;
	ObjPin myObjPin;

	public virtual void Start()
	{
		if(GameObject.Find("Globals"))
			myGlobals = (Globals) GameObject.Find("Globals").GetComponent("Globals");

		if(GameObject.Find("GameManager"))
			myBallManager = (BallManager) GameObject.Find("GameManager").GetComponent("BallManager");
		
		if(GameObject.Find("FxManager"))
			myFxManager = (FxManager) GameObject.Find("FxManager").GetComponent("FxManager");
		
		myObjPin = (ObjPin) transform.GetComponent("ObjPin");
	}

	public virtual void OnPinFirstHit(Collision collision)
	{
		myFxManager.PlayPinSound(myObjPin.pinType, true, 1f); // For scoreboard scoring
		// Volume is the squared impact speed divided by 200, clamped to 1. A relative speed of 10
		// gives 0.5, and about 14.1 or faster gives full volume.
		myFxManager.PlayPinSound(myObjPin.pinType, false, Mathf.Clamp01(collision.relativeVelocity.sqrMagnitude / 200));
		myFxManager.FxScorePin(myObjPin); // For scoreboard scoring / multiplier
	}

	public virtual void OnPinHit(Collision collision)
	{
		myFxManager.PlayPinSound(myObjPin.pinType, false, Mathf.Clamp01(collision.relativeVelocity.sqrMagnitude / 200));
	}

	public virtual void OnPinWinnerHit(UnityScript.Lang.Array objList)
	{
		//FX
		myFxManager.SendMessage("OnWinnerHit", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnPinGhost()
	{
		
	}
}
