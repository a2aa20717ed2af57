using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : PlayTest
{
	[Fact]
	public void J10_PotsAndRounds()
	{
		StartBoard();
		// Before play, the board has 2 target pins left.
		Assert.Equal("2", TextOf("TextGoldLeft"));
		GameObject ball = Shoot();
		Hit("C1", ball);
		Hit("M1", ball);
		Pot(2, ball);
		// Hitting C1 and M1 before the pot scores 440, which becomes the end pot and flashes in
		// the big effect text.
		Assert.Equal("440", TextOf("TextPoints"));
		Assert.Equal(440, manager.GetEndPot());
		Assert.Contains("440", Shown("FxTextBig").Select(t => t.GetComponent<TextMesh>().text));
		// 0.044 is 440 / 10000, the same 10000 step at which AddToScore grants extra rounds.
		Assert.Equal(0.044f, GameObject.Find("Gauge").transform.localScale.x, 4);
		Engine.Step();
		// After one step, the potted ball and the two hit pins are gone, while unhit pins such as
		// C2 remain.
		Assert.Empty(Balls());
		Assert.Null(GameObject.Find("C1"));
		Assert.Null(GameObject.Find("M1"));
		Assert.NotNull(GameObject.Find("C2"));
		Assert.Equal("9", Shown("MsgBallsRemaining").Single().transform.Find("txtBallsTotal").GetComponent<TextMesh>().text);
		Assert.Equal("2 / 9", TextOf("TextRounds"));
		// After 1.5 s the round multiplier is back to 1 and its label shows as off.
		Engine.Run(1.5f);
		Assert.Equal(1, manager.GetRoundMultiplier());
		Assert.Equal("x1", TextOf("Text_01"));
		Assert.Equal("PrizeOff", GameObject.Find("Text_01").renderer.sharedMaterial.name);
		Engine.Run(1.4f);

		ball = Shoot();
		// A pot with no pin hit scores nothing and shows the try-again message; losing the round
		// does not add rounds.
		Pot(1, ball);
		Assert.Equal("440", TextOf("TextPoints"));
		Assert.Single(Shown("MsgTryAgain"));
		Engine.Run(2.4f);
		Assert.Equal(9, manager.TotalRounds());

		ball = Shoot();
		Hit("C2", ball);
		// Hitting C2 and potting in slot 3 gives the extra-ball message without points, and the
		// ball sleeps until it is removed after 2.4 s.
		Pot(3, ball);
		Assert.Equal("440", TextOf("TextPoints"));
		Assert.True(ball.rigidbody.sleeping);
		Assert.Single(Shown("MsgExtraBall"));
		Engine.Run(2.4f);
		Assert.True(ball == null);
		// A new throw is allowed but the round total stays 9, so this pot did not use up a round.
		Assert.True(manager.CanThrowNewBall());
		Assert.Equal(9, manager.TotalRounds());
	}

	[Fact]
	public void AddToScore_GivesAnExtraRoundForEach10000Crossed()
	{
		StartBoard();
		// The board starts at 9 rounds, and 9500 already brings it to 10. Totals of 10700 and then
		// 30700 cross one and then two more multiples of 10000, giving 11 and then 13.
		manager.AddToScore(9500);
		Assert.Equal(10, manager.TotalRounds());
		manager.AddToScore(1200);
		Assert.Equal(11, manager.TotalRounds());
		manager.AddToScore(20000);
		Assert.Equal(13, manager.TotalRounds());
		Assert.Equal("3", TextOf("TextLevel"));
	}

	[Fact]
	public void LastRoundLost_EndsTheBoardWithoutSavingOrAdvancing()
	{
		// This must be set before StartBoard so the board begins with a single round.
		maxRounds = 1;
		StartBoard();
		GameObject ball = Shoot();
		Hit("C1", ball);
		Pot(1, ball);
		Assert.True(manager.IsBoardFinished());
		Assert.Single(Shown("MsgLose"));
		Engine.Run(2.6f);
		Assert.True(manager.IsShowingScores());
		Assert.Null(GameObject.Find("FrameFinish/cmdAdvance"));
		Assert.Null(GameObject.Find("FrameFinish/Labels/lblTotalNewRecord"));
		// A lost board writes no score and leaves the next board locked.
		Assert.Equal(0, PlayerPrefs.GetInt("BBScr_0_1"));
		Assert.False(Globals.levelsInfo[0].boards[2].boardUnlocked);
	}

	[Fact]
	public void J11_WonBoardFinishesSavesAndAdvances()
	{
		StartBoard();
		// The next board's scene is registered first so that the advance button has something to
		// load.
		Engine.RegisterScene("board_A03", () => Obj("Board3"));
		GameObject ball = Shoot();
		Hit("T1", ball);
		Hit("T2", ball);
		Pot(1, ball);
		Assert.Equal("0", TextOf("TextGoldLeft"));
		Assert.Single(Shown("MsgCongrats"));
		Engine.Run(3.1f);
		// 20200: the 200 end pot plus the 20000 bonus for remaining balls shown in txtRemainBalls.
		int total = 200 + 10 * 2000;
		Assert.Equal(new[] { "2/2", "0/2", "0/1", "0/2", "0/0", "20000", "200", total.ToString() },
			new[] { "txtTarget", "txtCommon", "txtMult", "txtSpecial", "txtBonus", "txtRemainBalls", "txtEndPot", "txtTotal" }.Select(TextOf));
		Assert.NotNull(GameObject.Find("FrameFinish/Labels/lblTotalNewRecord"));
		Assert.Null(GameObject.Find("FrameFinish/cmdClose"));
		Assert.Equal(total, PlayerPrefs.GetInt("BBScr_0_1"));
		Assert.True(Globals.levelsInfo[0].boards[2].boardUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("BUnlck_0_2"));

		// Advancing loads board index 2 within three steps.
		Click(GameObject.Find("FrameFinish/cmdAdvance"));
		Engine.Step(3);
		Assert.Equal(2, Globals.GetSelectedBoard());
		Assert.NotNull(GameObject.Find("Board3"));
	}

	[Fact]
	public void AdvanceToNextBoardAndLoad_LoadsWhatComesNext()
	{
		StartGlobals();
		foreach (string scene in new[] { "4_2D Game", "2_SelectMenu", "5_FinalCredits", "6_FinalComingSoon" })
			Engine.RegisterScene(scene, () => Obj("Scene " + scene));
		// Each case sets level and board, then checks which scene the advance loads. The first
		// board of a level moves to the game scene, board 2 of level 0 to the select menu, and
		// board 2 of levels 1 and 2 to the two final scenes.
		foreach (var (level, board, scene) in new[] { (0, 0, "4_2D Game"), (0, 2, "2_SelectMenu"), (1, 2, "6_FinalComingSoon"), (2, 2, "5_FinalCredits") })
		{
			Globals.SetSelectedLevel(level);
			Globals.SetSelectedBoard(board);
			Globals.AdvanceToNextBoardAndLoad();
			// The load takes effect only on the next step.
			Engine.Step();
			Assert.NotNull(GameObject.Find("Scene " + scene));
		}
		// These advances unlock level 1 but not level 2, and they set the end-credits flag.
		Assert.True(Globals.levelsInfo[1].levelUnlocked);
		Assert.False(Globals.levelsInfo[2].levelUnlocked);
		Assert.True(Globals.IsEndCredits());
	}

	[Fact]
	public void J12_PauseShowsTheScoresAndFreezesTime()
	{
		StartBoard();
		MessageProbe probe = GameObject.Find("Receiver").GetComponent<MessageProbe>();
		GameObject hudPanel = GameObject.Find("HudPanel");
		Click(GameObject.Find("cmdScores"));
		Assert.True(manager.IsShowingScores());
		Assert.Equal(0f, Time.timeScale);
		// The Receiver object from StartBoard gets the show message once, while the HUD panel is
		// hidden.
		Assert.Equal(new[] { "OnShow_FrameFinish" }, probe.received);
		Assert.False(hudPanel.active);
		Assert.Equal("0/2", TextOf("txtTarget"));
		Assert.NotNull(GameObject.Find("FrameFinish/Labels/lblTitlePause"));
		Assert.Null(GameObject.Find("FrameFinish/cmdAdvance"));

		// Closing restores time at once, but the frame stays without its close button until its
		// exit finishes 0.3 s later.
		Click(GameObject.Find("FrameFinish/cmdClose"));
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(GameObject.Find("FrameFinish"));
		Assert.Null(GameObject.Find("FrameFinish/cmdClose"));
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("FrameFinish"));
		Assert.False(manager.IsShowingScores());
		Assert.Equal(new[] { "OnShow_FrameFinish", "OnClose_FrameFinish" }, probe.received);
		Assert.True(hudPanel.active);

		// Escape toggles the same pause on and off.
		Tap(KeyCode.Escape);
		Assert.True(manager.IsShowingScores());
		Assert.Equal(0f, Time.timeScale);
		Tap(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J13_PowerUps()
	{
		StartBoard();
		GameObject perfect = GameObject.Find("cmdPwrUp01"), kinetic = GameObject.Find("cmdPwrUp02");
		// Power-up buttons do nothing before any power-up has been collected.
		perfect.SendMessage("OnClick");
		kinetic.SendMessage("OnClick");
		Assert.False(cannon.extendedPreview || cannon.kineticBall);

		GameObject ball = Shoot();
		Hit("S1", ball);
		Hit("S2", ball);
		Pot(1, ball);
		Engine.Run(3f);
		// After S1 and S2 are hit and the ball is potted, the first power-up button slides to x
		// −7.2 within 3 s.
		Assert.Equal(-7.2f, perfect.transform.position.x, 3);
		Click(perfect);
		Assert.True(cannon.extendedPreview);
		Assert.Equal(1, manager.GetPowerUpCounter());
		// Physics previews are thrown at most once per 0.2 s of real time.
		GameObject[] previews;
		// The loop stops at the first preview or after 50 tries, about half a second of real time.
		for (int i = 0; (previews = GameObject.FindGameObjectsWithTag("BallPreview")).Length == 0 && i < 50; i++)
		{
			System.Threading.Thread.Sleep(10);
			Engine.Step();
		}
		Assert.NotEmpty(previews);
		// Every preview falls straight down at speed 1.
		Assert.All(previews, p => Assert.Equal(new Vector3(0f, -1f, 0f), p.rigidbody.velocity));

		Click(kinetic);
		Assert.True(cannon.kineticBall);
		Assert.Equal(0, manager.GetPowerUpCounter());
		Engine.Run(1.1f);
		// Shooting uses up both power-ups, and the previews left over have no rigidbody.
		Shoot();
		Assert.False(cannon.extendedPreview || cannon.kineticBall);
		Assert.All(GameObject.FindGameObjectsWithTag("BallPreview"), p => Assert.Null(p.rigidbody));
		Engine.Run(0.4f);
		// A second shot 0.4 s later is accepted, so two balls are in play.
		Shoot();
		Assert.Equal(2, Balls().Length);
	}

	[Fact]
	public void RotateBy_StopsAtTheLeftLimitToo()
	{
		StartBoard();
		// The angle stops at 300 rather than turning on. A forward of (−sin 60°, −0.5, 0) points
		// 60° off straight down, towards −x.
		cannon.RotateBy(-30f);
		cannon.RotateBy(-30f);
		cannon.RotateBy(-30f);
		Assert.Equal(300f, cannon.GetAngle());
		Assert.Equal(new Vector3(-Mathf.Sin(Mathf.PI / 3f), -0.5f, 0f), cannon.transform.forward);
	}
}
