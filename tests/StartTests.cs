/*
 * Checks the first-run path and saving. Loading scene 0 builds the first scene, runs the licence
 * check and offers a Quit button. Progress written through Globals must still be there after
 * statics and the world are reset while preferences are kept.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void J1_StartRefusesTheLicenceAndQuitEndsTheGame()
	{
		StringWriter output = CaptureOutput();
		MessageProbe probe = null;
		Engine.RegisterScene("Globals", () => probe = Obj("Probe", FirstScene.Build()).AddComponent<MessageProbe>());
		Application.LoadLevel(0);
		Engine.Run(0.5f);
		Assert.Empty(probe.received);
		// Half a second in, nothing has been received yet, and the preferences file already holds
		// the default unlock entry.
		Assert.Contains("LUnlck_2\t0", File.ReadAllText(PlayerPrefs.path));

		Engine.Run(0.5f);
		// A further half second brings the refusal message and the printed error, but no quit.
		Assert.Equal(new[] { "OnPirataConfirmado" }, probe.received);
		Assert.Contains("An error contacting the licensing server has occured.", output.ToString());
		Assert.False(Engine.QuitRequested);

		// The Quit button: the window starts at 10 %, 25 % of the screen, the button 10 %, 35 % inside it.
		Engine.SetMouse(Screen.width * 0.5f, Screen.height * 0.36f);
		Press();
		Assert.False(Engine.QuitRequested);
		// Quit happens on release, not on press.
		Release();
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J2_SavedProgressIsReadBackOnTheNextStart()
	{
		StartGlobals();
		Globals.SetSelectedLevel(0);
		Globals.SetSelectedBoard(1);
		Globals.SetCurrentBoardStats(5000, 3, 2);
		// A second, worse result for the same board leaves 5000, 3 and 2 as the best.
		Globals.SetCurrentBoardStats(4000, 5, 1);
		Globals.UnlockNextBoard(false);
		Globals.SetSelectedBoard(0);
		Globals.SetCurrentBoardStats(9000, 1, 3);
		Globals.SaveCurrentBoardStats();
		Globals.levelsInfo[2].levelUnlocked = true;
		Globals.SaveLevelStats();
		Globals.SetSoundEnabled(false);
		Globals.SetSoundVolume(0.5f);

		// Restart resets statics and the world but does not clear PlayerPrefs, so the second start
		// reads back what was saved.
		Restart();
		StartGlobals();
		ClassLevelsInfo[] info = Globals.levelsInfo;
		Assert.Equal(new[] { 5000, 3, 2 }, new[] { info[0].boards[1].bestScore, info[0].boards[1].bestBallsUsed, info[0].boards[1].stars });
		Assert.True(info[0].boards[2].boardUnlocked);
		Assert.Equal(0, info[0].boards[0].bestScore);
		Assert.False(info[2].levelUnlocked);
		Assert.False(Globals.IsSoundEnabled());
		Assert.Equal(0.5f, Globals.GetSoundVolume());
		Assert.False(Globals.IsFirstRun());
		Assert.Equal(1, PlayerPrefs.GetInt("GameSavedVersion"));
	}
}
