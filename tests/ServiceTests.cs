/*
 * Checks that the ad manager and the online-service controller send requests only at the right
 * times, and that only one instance of each survives. Both static request logs are read in order.
 * The online service is refused while it is disabled or uninitialised, and an icon shows which
 * state it is in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void J16_AdsAreTurnedOnAtStartAndOnResume()
	{
		StartGlobals();
		GameObject ads = Obj("AdMgr");
		ads.AddComponent<AdMgrController>();
		Engine.Step();
		// Starting sends exactly two requests: init, then enable.
		Assert.Equal(new[] { "Init YOUR_AD_APP_ID", "EnableAds" }, AdMgr.Requests);
		ads.SendMessage("OnApplicationPause", true);
		ads.SendMessage("OnApplicationPause", false);
		// A pause followed by a resume adds two more requests.
		Assert.Equal(4, AdMgr.Requests.Count);
		GameObject second = Obj("AdMgr2");
		second.AddComponent<AdMgrController>();
		Engine.Step();
		// A second controller destroys itself without sending anything, and the first stays alive.
		Assert.True(second == null);
		Assert.True(ads);
		Assert.Equal(4, AdMgr.Requests.Count);
		AdMgrController.DisableAds();
		Assert.Equal("DisableAds", AdMgr.Requests[4]);
	}

	[Fact]
	public void J16_OnlineServiceIsUsedOnlyWhenEnabledInitialisedAndLoggedIn()
	{
		StartGlobals();
		OpenFeintController.ReportAchievement(1);
		OpenFeintController.ViewDashboard();
		// While the service is disabled, nothing is sent.
		Assert.Empty(OpenFeintFacade.Requests);

		OpenFeintController.isEnabled = true;
		Obj("Feint").AddComponent<OpenFeintController>().runSilently = false;
		GameObject other = Obj("Feint2");
		other.AddComponent<OpenFeintController>().runSilently = false;
		GameObject icon = Obj("FeintIcon");
		WithRenderer(icon);
		CheckIfFeintIsEnabled check = icon.AddComponent<CheckIfFeintIsEnabled>();
		check.matNotInitialized = new Material { name = "NotInitialized" };
		check.matFeintOk = new Material { name = "FeintOk" };
		Engine.Step(2);
		// Enabled but not initialised: the duplicate controller is gone, scores are dropped, and
		// the icon shows the not-initialised material.
		Assert.True(other == null);
		OpenFeintController.ReportScore(100, "Board");
		Assert.Empty(OpenFeintFacade.Requests);
		Assert.Same(check.matNotInitialized, icon.renderer.sharedMaterial);

		// The achievement reported before login yields only a notice. After LogIn, the end-board
		// processing and the score are sent in call order, and the icon switches to the OK
		// material.
		OpenFeintController.Init();
		OpenFeintController.ReportAchievement(1);
		OpenFeintController.ViewDashboard();
		OpenFeintFacade.LogIn();
		AchievementsManager.ProcessAchievementsEndBoard(false);
		AchievementsManager.ProcessAchievementsEndBoard(true);
		OpenFeintController.ReportScore(100, "Board");
		Engine.Step();
		Assert.StartsWith("Init ", OpenFeintFacade.Requests[0]);
		Assert.Equal(new[] { "InGameNotification You need to log on OpenFeint for achievements.", "OpenDashboard",
			"UnlockAchievement 1044122", "UnlockAchievement 1044132", "SubmitScore Board 100" }, OpenFeintFacade.Requests.Skip(1));
		Assert.Same(check.matFeintOk, icon.renderer.sharedMaterial);
	}
}
