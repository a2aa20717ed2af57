/*
 * Plays board index 1 through the scene from PlayTest. It covers aiming with the rotate buttons
 * and by dragging from the shoot-up button, and the top-slide cannon. A run of pin, multiplier,
 * special and target hits follows, then a bumper kick, each checked through HUD text, prize
 * labels, sounds and spawned effect copies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : PlayTest
{
	[Fact]
	public void J8_AimAndShoot()
	{
		StartBoard();
		// Before a shot the shoot frame sits at y −2 and the shoot-up frame at 0; 0.4 seconds
		// after the shot they are back at −9 and 9.
		Assert.Equal(-2f, cannon.frameShoot.position.y, 3);
		Assert.Equal(0f, cannon.frameShootUp.position.y, 3);
		GameObject[] points = GameObject.FindGameObjectsWithTag("BallPreview");
		Assert.Equal(10, points.Length);
		// Ten preview points trace the downward aim from the cannon at y 30, and the sixth of them
		// sits at y 25.
		Assert.Equal(new Vector3(0f, 25f, 0f), points[5].transform.position);

		Click(GameObject.Find("cmdLeft"));
		Click(GameObject.Find("cmdLeft"));
		for (int i = 0; i < 5; i++) Click(GameObject.Find("cmdRight"));
		// Two left and five right steps of 30 would reach 90, so the expected 60 shows the angle
		// stops there; forward is then (sin 60°, −0.5, 0).
		Assert.Equal(60f, cannon.GetAngle());
		Assert.Equal(new Vector3(Mathf.Sin(Mathf.PI / 3f), -0.5f, 0f), cannon.transform.forward);

		MouseAt(GameObject.Find("cmdShootUp"));
		Press();
		Engine.SetMouse(370f, 700f);
		Engine.Step();
		Vector3 aim = new Vector3(100f, -260f, 0f).normalized;
		Assert.Equal(aim, cannon.transform.forward);
		Assert.Empty(Balls());
		Release();
		GameObject ball = Balls().Single();
		// The ball starts 2 units along the aim from the cannon at (0, 30, 0), and its velocity is
		// the aim times 2 over the mass of 2.
		Assert.Equal(new Vector3(0f, 30f, 0f) + aim * 2f, ball.transform.position);
		Assert.Equal(aim * 2f / 2f, ball.rigidbody.velocity);
		Assert.Empty(GameObject.FindGameObjectsWithTag("BallPreview"));
		Engine.Run(0.4f);
		Assert.Equal(-9f, cannon.frameShoot.position.y, 3);
		Assert.Equal(9f, cannon.frameShootUp.position.y, 3);
		// A second shot while a ball is in play adds no ball.
		cannon.Shoot();
		Assert.Single(Balls());
	}

	[Fact]
	public void J8_TopSlideCannonDropsABallWhereReleased()
	{
		StartBoard();
		cannon.cannonType = tCannonType.TopSlideHard;
		Engine.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(3f, 20f, 0f)).x, 500f);
		Press();
		Assert.Equal(3f, cannon.transform.position.x, 3);
		Release();
		GameObject ball = Balls().Single();
		// The top-slide cannon follows the pointer to x = 3 and drops the ball 2 units below its y
		// of 30, moving straight down.
		Assert.Equal(new Vector3(3f, 28f, 0f), ball.transform.position);
		Assert.Equal(new Vector3(0f, -1f, 0f), ball.rigidbody.velocity);
	}

	[Fact]
	public void J9_PinHits()
	{
		StartBoard();
		AudioSource firstHit = GameObject.Find("SoundFirstHit").GetComponent<AudioSource>(), hit = GameObject.Find("SoundHit").GetComponent<AudioSource>();
		GameObject ball = Shoot();
		Hit("C1", ball);
		Assert.Equal("10", TextOf("TextPot"));
		Assert.Equal(1, Globals.selectedBoardHittedPins[1]);
		Assert.True(manager.IsActivatedPoolPoints());
		Assert.Equal("PrizeOn", GameObject.Find("Text_01").renderer.sharedMaterial.name);
		Assert.Equal("RemoveAtTheRoundEnd", GameObject.Find("C1").tag);
		Assert.True(GameObject.Find("C1").transform.Find("Face7").gameObject.active);
		Assert.Equal("10", Shown("FxText").Single().GetComponent<TextMesh>().text);
		Assert.True(firstHit.isPlaying);
		Assert.Equal(1f, firstHit.pitch);

		// A pin scores only on its first hit, so the pot stays 10. Repeat hits play the plain hit
		// sound at half volume, and each new pin raises the first-hit pitch by 0.02.
		Hit("C1", ball);
		Assert.Equal("10", TextOf("TextPot"));
		Assert.True(hit.isPlaying);
		Assert.Equal(0.5f, hit.volume);
		Hit("C2", ball);
		Assert.Equal(1.02f, firstHit.pitch, 4);

		Hit("M1", ball);
		Assert.Equal(2, manager.GetRoundMultiplier());
		Assert.Equal(new[] { "x2", "x4", "x8", "x4", "x2" }, Enumerable.Range(1, 5).Select(i => TextOf("Text_0" + i)));
		Hit("S1", ball);
		Assert.Equal(1, manager.GetPowerUpCounter());
		Assert.Equal("1", TextOf("TextPowerups"));
		Assert.Equal("220", TextOf("TextPot"));

		Hit("T1", ball);
		Assert.False(manager.IsLevelFinished());
		Hit("T2", ball);
		// Hitting both targets meets the board's limit of two and finishes the level; the two
		// targets add 400 to the pot.
		Assert.True(manager.IsLevelFinished());
		Assert.Equal("620", TextOf("TextPot"));
		Transform prizes = GameObject.Find("BottomPrizes").transform;
		Assert.False(prizes.Find("Text_03A").gameObject.active || prizes.Find("Text_03B").gameObject.active);
		Assert.True(prizes.Find("TextPot_03").gameObject.active && prizes.Find("Text_03").gameObject.active);
		Assert.Single(Shown("MsgWin"));

		GameObject c2 = GameObject.Find("C2");
		c2.SendMessage("OnCollisionStay", Touch(ball, 0f));
		Assert.True(c2.collider.isTrigger);
		Assert.Equal(new Vector3(0.35f, 0.35f, 0.35f), c2.transform.localScale);

		GameObject.Find("Ring").SendMessage("OnCollisionEnter", Touch(ball));
		Assert.Equal(new Vector3(-2f, -1f, 0f), ball.rigidbody.velocity);
		Assert.True(GameObject.Find("Bumper").GetComponent<AudioSource>().isPlaying);
		Engine.Step();
		// The cover blinks white and fades back to its black default within 0.6 seconds.
		Assert.Equal(0.75f, GameObject.Find("Cover").renderer.sharedMaterial.color.r, 3);
		Engine.Run(0.6f);
		Assert.Equal(0f, GameObject.Find("Cover").renderer.sharedMaterial.color.r, 3);
	}
}
