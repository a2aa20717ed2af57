/*
 * Checks the tutorial helpers. One helper re-parents an object under a control once that control
 * exists. The two wait helpers send "OnClick" to their targets once a round has ended or a
 * power-up sequence has finished. Timing is checked by running just short of, then just past, the
 * moment the message is sent.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : PlayTest
{
	[Fact]
	public void J15_AttachToControlOnceItExists()
	{
		GameObject follower = Obj("Arrow", null, 1f, 1f), keeper = Obj("Hint", null, 1f, 1f);
		TutorialAttachToControl attach = follower.AddComponent<TutorialAttachToControl>();
		attach.findControlName = "cmdShoot";
		attach.resetPosition = true;
		attach.offset = new Vector3(0f, 2f, 0f);
		keeper.AddComponent<TutorialAttachToControl>().findControlName = "cmdShoot";
		// While no control with the name exists, nothing is attached.
		Engine.Step(3);
		Assert.Null(follower.transform.parent);
		GameObject control = Obj("cmdShoot", null, 5f, 5f);
		Engine.Step();
		Assert.Same(control.transform, follower.transform.parent);
		// With resetPosition, the arrow moves to the control plus its offset: (5,5) + (0,2) =
		// (5,7). Without it, the hint keeps its world position.
		Assert.Equal(new Vector3(5f, 7f, 0f), follower.transform.position);
		Assert.Same(control.transform, keeper.transform.parent);
		Assert.Equal(new Vector3(1f, 1f, 0f), keeper.transform.position);
	}

	[Fact]
	public void J15_WaitForEndRoundSendsWhenTheNextBallMayBeThrown()
	{
		StartBoard();
		MessageProbe probe = Obj("Target").AddComponent<MessageProbe>();
		TutorialDoWaitForEndRound wait = Obj("Tutorial").AddComponent<TutorialDoWaitForEndRound>();
		wait.messageTarget = new[] { probe.gameObject };
		GameObject ball = Shoot();
		// Waiting begins while the ball is still in play, and nothing is sent until it is potted.
		wait.SendMessage("DoWaitForEndRound");
		Engine.Step(5);
		Assert.Empty(probe.received);
		Pot(1, ball);
		// The message comes between 1.9 and 2.1 s after the pot.
		Engine.Run(1.9f);
		Assert.Empty(probe.received);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "OnClick" }, probe.received);
	}

	[Fact]
	public void J15_WaitForPowerUpSendsOnceItWasCollectedUsedAndTheNextRoundBegins()
	{
		StartBoard();
		MessageProbe probe = Obj("Target").AddComponent<MessageProbe>();
		TutorialDoWaitForPowerUp wait = Obj("Tutorial").AddComponent<TutorialDoWaitForPowerUp>();
		wait.messageTarget = new[] { probe.gameObject };
		wait.SendMessage("DoWaitForPowerUp");
		GameObject ball = Shoot();
		Hit("S1", ball);
		Hit("S2", ball);
		Pot(1, ball);
		Engine.Run(3f);
		// Both power-ups are used. Both balls must be potted, and the next round must begin,
		// before the target hears anything.
		Click(GameObject.Find("cmdPwrUp01"));
		Click(GameObject.Find("cmdPwrUp02"));
		Engine.Run(1.1f);
		GameObject first = Shoot();
		Engine.Run(0.4f);
		GameObject second = Shoot();
		Pot(1, first);
		Pot(1, second);
		Engine.Run(1.9f);
		Assert.Empty(probe.received);
		Engine.Run(0.3f);
		Assert.Equal(new[] { "OnClick" }, probe.received);

		// The power-up runs out with no ball left to launch: the wait still ends with the round.
		wait.SendMessage("DoWaitForPowerUp");
		Engine.Run(0.4f);
		ball = Shoot();
		// The power-up is collected and used at once with this single ball.
		manager.CollectPowerUp();
		Engine.Step();
		manager.ConsumePowerUp();
		Pot(1, ball);
		Engine.Run(2.2f);
		Assert.Equal(new[] { "OnClick", "OnClick" }, probe.received);
	}
}
