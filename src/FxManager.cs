/*
 * Plays sounds and spawns floating text for pinball-style game events. Each end-of-round,
 * end-of-game and extra-ball handler shows a HUD message and destroys it after a delay. After that
 * same delay it calls a release method on the ball manager by name, so play resumes as the message
 * disappears. Pin first-hit pitch rises with each hit and resets to 1.0 at the end of each round
 * or game. Start must run before any handler, because it is where the ball manager is looked up by
 * object name.
 */
using UnityEngine;
using System;

[Serializable]
public class FxManager : MonoBehaviour {

	public Camera gameCamera;
	public Camera hudCamera;
	public Transform infoHudCenter;
	public AudioSource soundFirstHit;
	public AudioSource soundHit;
	public AudioSource soundWinnerHit;
	public AudioSource soundPin;
	public AudioClip clipPinTarget;
	public AudioClip clipPinMultiplier;
	public AudioClip clipPinSpecial;
	public AudioClip clipPinBonus;
	public AudioSource soundPot;
	public AudioClip clipPotNormal;
	public AudioClip clipPotDouble;
	public AudioClip clipPotQuad;
	public AudioClip clipPotExtra;
	public AudioSource soundEndRound;
	public AudioClip clipEndBallCount;
	public AudioClip clipEndTryAgain;
	public AudioClip clipEndWin;
	public AudioClip clipEndLose;
	public GameObject fxText;
	public GameObject fxTextBig;
	public GameObject textMsgExtraBall;
	public GameObject textMsgTryAgain;
	public GameObject textMsgBallsRemaining;
	public GameObject textMsgWin;
	public GameObject textMsgCongrats;
	public GameObject textMsgLose;
	public GameObject textValuePot;

	/// <summary>
	/// Both references are filled in Start by looking up objects named "Globals" and "GameManager".
	/// Each stays null when its object is not found.
	/// </summary>
	private Globals myGlobals;
	private BallManager myBallManager;

	/// <summary>
	/// Set on each sounded pin hit to either the first-hit source or the repeat-hit source, so
	/// volume and pitch changes land on the chosen source.
	/// </summary>
	private AudioSource curSound;
	/// <summary>
	/// Pitch for first-hit pin sounds. It climbs 0.02 per counted hit and is clamped to 1..2.5, so
	/// from 1.0 it reaches the cap after 75 hits.
	/// </summary>
	private float pinSoundPitch = 1.0f;
	/// <summary>
	/// The win message created by OnWinnerHit stays alive until OnPreEndGameWin schedules its
	/// removal.
	/// </summary>
	private GameObject createdTextWinner;

	public virtual void Start () {
		if (GameObject.Find("Globals")) 
			myGlobals = (Globals)GameObject.Find("Globals").GetComponent("Globals");

		if (GameObject.Find("GameManager")) 
			myBallManager = (BallManager)GameObject.Find("GameManager").GetComponent("BallManager");

		pinSoundPitch = 1.0f;
	}
	
	/// <summary>
	/// The message lifetime matches the delay before ReleasePosEndRound runs on the ball manager:
	/// 1.5 s when pool points are active and 1.0 s otherwise.
	/// </summary>
	public virtual void OnPreEndRound () {
		if (myBallManager.IsActivatedPoolPoints()) {
			GameObject objBallMsg = (GameObject)Instantiate(textMsgBallsRemaining, infoHudCenter.position, Quaternion.identity);
			TextMesh txtBallsTotal = (TextMesh)objBallMsg.transform.Find("txtBallsTotal").GetComponent(typeof(TextMesh));
			// The ball count comes from TotalRounds and is written into the spawned prefab's child
			// named txtBallsTotal.
			txtBallsTotal.text = myBallManager.TotalRounds().ToString();
			Destroy(objBallMsg, 1.5f);
			myBallManager.Invoke("ReleasePosEndRound", 1.5f);
			if (Globals.IsSoundEnabled() && clipEndBallCount != null) {
				soundEndRound.clip = clipEndBallCount;
				soundEndRound.Play();
			}
		}
		else {
			Destroy((GameObject)Instantiate(textMsgTryAgain, infoHudCenter.position, Quaternion.identity), 1.0f);
			myBallManager.Invoke("ReleasePosEndRound", 1.0f);
			if (Globals.IsSoundEnabled() && clipEndTryAgain != null) {
				soundEndRound.clip = clipEndTryAgain;
				soundEndRound.Play();
			}
		}
	}

	public virtual void OnPreEndGameWin () {
		// The winner text from OnWinnerHit is removed together with the congratulations message,
		// after 3 s.
		if (createdTextWinner != null)
			Destroy(createdTextWinner, 3.0f);

		// Placed 3 units below the HUD center, where the winner text is spawned.
		Destroy((GameObject)Instantiate(textMsgCongrats, infoHudCenter.position + new Vector3(0,-3,0), Quaternion.identity), 3.0f);
		myBallManager.Invoke("ReleasePosEndRound", 3.0f);
		if (Globals.IsSoundEnabled() && clipEndWin != null) {
			soundEndRound.clip = clipEndWin;
			soundEndRound.Play();
		}
	}
	
	public virtual void OnPreEndGameLose () {
		Destroy((GameObject)Instantiate(textMsgLose, infoHudCenter.position, Quaternion.identity), 2.5f);
		myBallManager.Invoke("ReleasePosEndRound", 2.5f);
		if (Globals.IsSoundEnabled() && clipEndLose != null) {
			soundEndRound.clip = clipEndLose;
			soundEndRound.Play();
		}
	}
	
	/// <summary>
	/// Each end-of-round or end-of-game event restarts the rising pin pitch at 1.0.
	/// </summary>
	public virtual void OnEndRound () {
		pinSoundPitch = 1.0f;
	}

	public virtual void OnEndGameWin () {
		pinSoundPitch = 1.0f;
	}

	public virtual void OnEndGameLose () {
		pinSoundPitch = 1.0f;
	}

	public virtual void OnPreExtraBall () {
		Destroy((GameObject)Instantiate(textMsgExtraBall, infoHudCenter.position, Quaternion.identity), 1.0f);
		// Calls ReleasePosExtraBall instead of the end-round release, after the same 1 s the
		// message stays on screen.
		myBallManager.Invoke("ReleasePosExtraBall", 1.0f);
		if (Globals.IsSoundEnabled() && clipPotExtra != null) {
			soundPot.clip = clipPotExtra;
			soundPot.Play();
		}
	}
	
	public virtual void OnExtraBall () {
	}
	
	/// <summary>
	/// objList is read as two slots: slot 0 holds a tPotType and slot 1 holds the pot GameObject.
	/// For example, a pot multiplier of 2, a round multiplier of 3 and a current pot of 50 give a
	/// displayed score of 300.
	/// </summary>
	public virtual void OnPotHit (UnityScript.Lang.Array objList) {
		// Multiply
		int multiplier = Globals.GetPotMultiplier((tPotType)objList[0]) * myBallManager.GetRoundMultiplier();
		GameObject potObject = objList[1] as GameObject;
		Transform wallPot = potObject.transform.Find("positionCue");
		Vector3 wallCenter = wallPot.transform.position;
		int score = multiplier * myBallManager.GetCurrentPot();
		
		// Offsets the text 10 units along negative z and 2 units up from the pot's positionCue
		// child.
		Vector3 newPos =  wallCenter + Vector3.forward * (-10) + Vector3.up * 2;
		
		GameObject potText = (GameObject)Instantiate(fxTextBig, newPos, Quaternion.identity);
		potText.transform.parent = transform;
		if(potText!=null) {
			(potText.GetComponent("TextMesh") as TextMesh).text = score.ToString();
			potText.renderer.material.SetColor("_Color", new Color(0.2f, 0.65f, 0.1f));
			
			// The rise and the fade both end at 1 s, matching the Destroy delay below. The fade
			// starts at 0.5 s.
			iTween.MoveBy(potText, iTween.Hash("y",1.0f,"easeType","easeOutExpo","loopType","none","delay",0.0f,"time",1.0f));
			iTween.ScaleTo(potText, iTween.Hash("scale", new Vector3(3.0f, 3.0f, 0.0f), "time", 0.2f));
			iTween.FadeTo(potText, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0.5f));
			Destroy(potText, 1.0f);
		}
		PlayPotSound((tPotType)objList[0]);
	}

	public virtual void OnWinnerHit () {
		PlayWinnerHit();
		createdTextWinner = (GameObject)Instantiate(textMsgWin, infoHudCenter.position, Quaternion.identity);
	}
	
	/// <summary>
	/// Only three pot types have clips, and ExtraBallPot uses the quad clip. Any other type, or a
	/// missing clip, plays nothing.
	/// </summary>
	public virtual void PlayPotSound (tPotType potType) {
		if (!Globals.IsSoundEnabled())
			return;

		switch (potType) {
		case tPotType.NormalPot:
			if (clipPotNormal != null) {
				soundPot.clip = clipPotNormal;
				soundPot.Play();
			}
			break;
		case tPotType.DoublePot:
			if (clipPotDouble != null) {
				soundPot.clip = clipPotDouble;
				soundPot.Play();
			}
			break;
		case tPotType.ExtraBallPot:
			if (clipPotQuad != null) {
				soundPot.clip = clipPotQuad;
				soundPot.Play();
			}
			break;
		}
	}

	public virtual void PlayWinnerHit () {
		if (!Globals.IsSoundEnabled())
			return;
		soundWinnerHit.Play();
	}
	
	/// <summary>
	/// With sound off, a first hit still advances the pitch by the same 0.02 step, so pitch keeps
	/// rising across hits whether or not sound is on.
	/// </summary>
	public virtual void PlayPinSound (tPinType pinType, bool firstHit, float volume) {
		if (!Globals.IsSoundEnabled()) {
			if (firstHit) {
				pinSoundPitch += 0.02f;
				pinSoundPitch = Mathf.Clamp(pinSoundPitch, 1,2.5f);
			}
		}
		else {		
			if (firstHit) curSound = soundFirstHit; else curSound = soundHit; 

			// A repeat hit plays only when its volume is above 0.1, and it plays at that volume.
			// First hits ignore the volume argument.
			if (volume > 0.1f && !firstHit) {
				curSound.volume = volume; curSound.Play();
			}

			if (firstHit) {
				// played records whether a pin-type clip sounded. Common pins, and types with no
				// clip assigned, fall through to the pitched first-hit sound instead.
				bool played = false;
				switch (pinType) {
					case tPinType.Common:
						break;
					case tPinType.Target:
						if (clipPinTarget != null) {
							soundPin.clip = clipPinTarget;
							soundPin.Play();
							played = true;
						}
						break;
					case tPinType.Multiplier:
						if (clipPinMultiplier != null) {
							soundPin.clip = clipPinMultiplier;
							soundPin.Play();
							played = true;
						}
						break;
					case tPinType.Special:
						if (clipPinSpecial != null) {
							soundPin.clip = clipPinSpecial;
							soundPin.Play();
							played = true;
						}
						break;
					case tPinType.Bonus:
						if (clipPinBonus != null) {
							soundPin.clip = clipPinBonus;
							soundPin.Play();
							played = true;
						}
						break;
				}
				if (!played) {
					// Pitch is applied before the increment, so the first hit after a reset plays
					// at 1.0 and the next at 1.02.
					curSound.pitch = pinSoundPitch;
					curSound.Play();
					pinSoundPitch += 0.02f;
					pinSoundPitch = Mathf.Clamp(pinSoundPitch, 1,2.5f);
				}
			}
		}
	}
	
	/// <summary>
	/// Common, Target and Bonus pins show a score number at the pin's position. Multiplier and
	/// Special pins show large text placed through the HUD camera.
	/// </summary>
	public virtual void FxScorePin (ObjPin objPin) {
		GameObject objText = null;
		GameObject objText2 = null;
		bool showValue = false;
		bool showText = false;
		string valueShown = null;
		string textShown = null;
		
		switch (objPin.pinType) {
		case tPinType.Common:
			showValue = true;
			// Each value is scaled by the round multiplier.
			valueShown = (Globals.scoreValue[(int)tPinType.Common] * myBallManager.GetRoundMultiplier()).ToString();
			break;
		case tPinType.Target:
			showValue = true;
			valueShown = (Globals.scoreValue[(int)tPinType.Target] * myBallManager.GetRoundMultiplier()).ToString();
			break;
		case tPinType.Multiplier:
			showText = true;
			// Shows the current round multiplier, for example "X 3".
			textShown = "X " + myBallManager.GetRoundMultiplier();
			break;
		case tPinType.Special:
			showText = true;
			textShown = "Power Up!";
			break;
		case tPinType.Bonus:
			showValue = true;
			valueShown = (Globals.scoreValue[(int)tPinType.Bonus] * myBallManager.GetRoundMultiplier()).ToString();
			break;
		}
		
		Vector3 newPos;
		if (showValue) {
			// Offsets the text 10 units along negative z from the pin.
			newPos = objPin.transform.position + Vector3.forward * (-10);
			objText = (GameObject)Instantiate(fxText, newPos, Quaternion.identity);
			objText.transform.parent = transform;
			if(objText!=null) {
				(objText.GetComponent("TextMesh") as TextMesh).text = valueShown;
				objText.renderer.material.SetColor("_Color", objPin.getCurrentPinColor());
				
				iTween.MoveBy(objText, iTween.Hash("y",1.0f,"easeType","easeOutExpo","loopType","none","delay",0.0f,"time",1.5f));
				iTween.FadeTo(objText, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0.5f));
				// Fading runs from 0.5 s to 1.0 s, and the object is destroyed at 1 s.
				Destroy(objText, 1.0f);
			}
		}

		if (showText) {
			// Maps the pin's world position to screen space with the game camera, then back to
			// world space with the HUD camera, so the text lands over the pin in the HUD view.
			newPos = hudCamera.ScreenToWorldPoint(gameCamera.WorldToScreenPoint(objPin.transform.position));
			objText2 = (GameObject)Instantiate(fxTextBig, newPos, Quaternion.identity);
			objText2.transform.parent = transform;
			if(objText2!=null) {
				(objText2.GetComponent("TextMesh") as TextMesh).text = textShown;
				objText2.renderer.material.SetColor("_Color", objPin.getCurrentPinColor());
				
				iTween.ScaleTo(objText2, iTween.Hash("scale", new Vector3(3.0f, 3.0f, 0.0f), "time", 0.3f));
				iTween.FadeTo(objText2, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0.5f));
				Destroy(objText2, 1.0f);
			}
		}
	}

	/// <summary>
	/// messageTime sets when the text is destroyed, and fadeTime sets how long the fade lasts,
	/// starting at once. If fadeTime is longer than messageTime, the text is removed while still
	/// partly visible.
	/// </summary>
	public virtual void FxShowMessage (string messageText, Color messageColor, float messageTime, float fadeTime) {
		GameObject objText = (GameObject)Instantiate(fxTextBig, infoHudCenter.position, Quaternion.identity);
		objText.transform.parent = transform;
		if(objText!=null) {
			(objText.GetComponent("TextMesh") as TextMesh).text = messageText;
			objText.renderer.material.SetColor("_Color", messageColor);
			
			iTween.ScaleTo(objText, iTween.Hash("scale", new Vector3(3.0f, 3.0f, 0.0f), "time", 0.2f));
			iTween.FadeTo(objText, iTween.Hash("alpha", 0f, "time", fadeTime));
			Destroy(objText, messageTime);
		}
	}
}

/// <summary>
/// Serializable holders that pair a value with flags. They appear as nested fields of FxTextType.
/// </summary>
[Serializable]
public class UseVector3 {
	public bool useIt;
	public bool isRelative;
	public Vector3 value;
}

[Serializable]
public class UseColor {
	public bool useIt;
	public Color value;
}

[Serializable]
public class UseFloat {
	public bool useIt;
	public bool isRelative;
	public float value;
	
	/// <summary>
	/// The only constructor takes the value and leaves both flags false. cAlpha uses it for its 1.0
	/// defaults.
	/// </summary>
	public UseFloat(float val) {
		value = val;
	}
}

/// <summary>
/// Describes a timed text effect with separate position, color, scale and alpha tracks. Each track
/// has its own delay and a duration that defaults to 1 s.
/// </summary>
[Serializable]
public class FxTextType {
	public string text;
	public float totalTime = 1.0f;
	public cPosition position;
	public cColor color;
	public cScale scale;
	public cAlpha alpha;

	[Serializable]
	public class cPosition {
		public float delay;
		public float time = 1.0f;
		public UseVector3 startPos;
		public UseVector3 endPos;
	}

	[Serializable]
	public class cColor {
		public float delay;
		public float time = 1.0f;
		public UseColor startColor;
		public UseColor finalColor;
	}

	[Serializable]
	public class cScale {
		public float delay;
		public float time = 1.0f;
		public Vector3 startScale = new Vector3(1,1,1);
		public Vector3 finalScale = new Vector3(1,1,1);
	}

	[Serializable]
	public class cAlpha {
		public float delay;
		public float time = 1.0f;
		public UseFloat startAlpha = new UseFloat(1.0f);
		public UseFloat finalAlpha = new UseFloat(1.0f);
	}
}
