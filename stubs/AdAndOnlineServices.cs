// Stand-ins for the ad service (AdMgr) and the online scores and achievements service
// (OpenFeintFacade), neither available here. Both only record what was asked of them (an ad manager
// asked before its Init says so); the player is not logged in to the online service unless a test's
// own call logs the stand-in in.
using System.Collections.Generic;

public class AdMgr
{
	public static readonly List<string> Requests = new List<string>();
	bool initialized;

	public void Init(string appId) { initialized = true; Requests.Add("Init " + appId); }
	public void EnableAds() { Requests.Add(initialized ? "EnableAds" : "EnableAds before Init"); }
	public void DisableAds() { Requests.Add(initialized ? "DisableAds" : "DisableAds before Init"); }

	internal static void Reset() { Requests.Clear(); }
}

public class OpenFeintFacade
{
	public static readonly List<string> Requests = new List<string>();
	static bool initialized, loggedIn;

	/// <summary>Logs the player in; only a test calls it.</summary>
	public static void LogIn() { loggedIn = true; }

	public bool isInitialized() { return initialized; }
	public bool isUserLoggedIn() { return loggedIn; }

	public void Init(string appName, string key, string secret, string id, int flags)
	{
		initialized = true;
		Requests.Add("Init " + appName);
	}

	public void UnlockAchievement(int achievementId) { Requests.Add("UnlockAchievement " + achievementId); }
	public void SubmitScore(string leaderboard, int score) { Requests.Add("SubmitScore " + leaderboard + " " + score); }
	public void InGameNotification(string text, string icon) { Requests.Add("InGameNotification " + text); }
	public void OpenDashboard() { Requests.Add("OpenDashboard"); }

	internal static void Reset()
	{
		Requests.Clear();
		initialized = loggedIn = false;
	}
}
