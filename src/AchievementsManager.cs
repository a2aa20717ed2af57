using UnityEngine;

[System.Serializable]
public class AchievementsManager : MonoBehaviour {
	//Instance (only one per game)
	private static AchievementsManager instance;

	public virtual void Awake() { 
		// The first instance survives scene loads; later copies destroy their whole GameObject.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this);
		} else {
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	public virtual void Start () {
	
	}

	public static void ProcessAchievementsEndBoard(bool justOneRoundPlayed) {
		bool allSmileysCompleted = true;
		
		//Verify the pins state
		for (int i = (int)tPinType.Common; i <= (int)tPinType.Bonus; i++) {
			if (Globals.selectedBoardMaxPins[i] != Globals.selectedBoardHittedPins[i])
				allSmileysCompleted = false;	//Don't allow achievements
		}
		
		if (allSmileysCompleted) {
			// The one-round achievement replaces the plain one rather than adding to it.
			if (justOneRoundPlayed) {
				OpenFeintController.ReportAchievement(1044132);	//All Smileys All at Once
			} else {
				OpenFeintController.ReportAchievement(1044122);	//All Smileys
			}
		}
	}
}
