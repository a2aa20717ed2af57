/*
 * Wraps an OpenFeint facade behind static calls for achievements, scores and the dashboard, all
 * gated by isEnabled and skipped inside the Unity editor. Awake keeps one persistent instance,
 * Start builds the facade and calls Init unless Globals reports a first run, and later calls reach
 * the service only once the facade reports it is initialized.
 */
using UnityEngine;

[System.Serializable]
public class OpenFeintController : MonoBehaviour {
	public bool runSilently = true;
	public static bool isEnabled;
	public static bool userSilently;
	public static bool silently;
	private static OpenFeintController instance;
	private static OpenFeintFacade openFeint;
	private static string appName = "KusPow: Pirates!";
	private static string key = "YOUR_OPENFEINT_KEY";
	private static string secret = "YOUR_OPENFEINT_SECRET";
	private static string id = "YOUR_OPENFEINT_APP_ID";
	
	public virtual void Awake() {
		userSilently = runSilently;
		// Login-missing notices stay suppressed until Init runs on a device and copies the
		// inspector choice from userSilently.
		silently = true;

		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this);
		} else {
			Destroy(gameObject);
		}
	}

	public virtual void Start () {
		userSilently = runSilently;
		
		if (!isEnabled)
			return;
		
		openFeint = new OpenFeintFacade();

		// On a first run Init is skipped here, so reports, scores and the dashboard do nothing
		// until Init is called.
		if (!Globals.IsFirstRun()) {
			OpenFeintController.Init();
		}
	}

	public static void Init() {
		if (!isEnabled)
			return;

		if (Application.isEditor) {
		} else {
			// Guard keeps repeated Init calls from initializing the facade again.
			if (!openFeint.isInitialized()) {
				openFeint.Init(appName, key, secret, id, 1);
			}
			silently = userSilently;
		}
	}
	
	public static void ReportAchievement(int achievementID) {
		if (!isEnabled)
			return;
		
		if (Application.isEditor) {
		} else {
			// Without initialization or login the achievement is dropped, not queued; a notice
			// appears only when silently is false.
			if (openFeint.isInitialized()) {
				if (openFeint.isUserLoggedIn()) {
					openFeint.UnlockAchievement(achievementID);
				} else {
					if (!silently)
						openFeint.InGameNotification("You need to log on OpenFeint for achievements.", "");
				}
			}
		}
	}

	public static void ReportScore(int score, string leaderboard) {
		if (!isEnabled)
			return;
		
		if (Application.isEditor) {
		} else {
			if (openFeint.isInitialized()) {
				if (openFeint.isUserLoggedIn()) {
					openFeint.SubmitScore(leaderboard, score);
				} else {
					if (!silently)
						openFeint.InGameNotification("You need to log on OpenFeint for online scores.", "");
				}
			}
		}
	}
	
	public static void ViewDashboard() {
		if (!isEnabled)
			return;
		
		if (Application.isEditor) {
		} else {
			if (openFeint.isInitialized()) {
				openFeint.OpenDashboard();
			}
		}
	}
	
	public static bool IsInitialized() {
		if (!isEnabled)
			return false;
		
		bool tmpInitialized = false;
		
		if (!Application.isEditor) {
			tmpInitialized = openFeint.isInitialized();
		}

		return tmpInitialized;
	}
	
	public static bool IsUserLoggedIn() {		
		if (!isEnabled)
			return false;
	
		bool tmpLoggedIn = false;
		
		if (!Application.isEditor) {
			tmpLoggedIn = openFeint.isUserLoggedIn();
		}
		
		return tmpLoggedIn;
	}
}
