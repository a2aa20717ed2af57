/*
 * Builds the play scene and its board as scene builders for Engine. It also gives subclasses
 * StartBoard and small helpers to shoot, touch pins, drop balls into pots and find spawned copies.
 * StartBoard selects board index 1, so loading "4_2D Game" pulls in "board_A02". It runs 1.5
 * seconds and keeps the BallManager and CannonScript it finds. GameScene is an instance method
 * because it reads maxRounds, which a subclass can change before StartBoard. Hits and pot entries
 * arrive through SendMessage with hand-made Collision values, not through physics.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The game scene "4_2D Game" as it would be held, and its board "board_A02": the ball manager with
/// its HUD, pots and finish panel, the effects manager, the cannon with its frames and buttons, and
/// a board of typed pins (2 common, 2 target, 1 multiplier, 2 special) and a bumper.
/// </summary>
public abstract class PlayTest : GameTest
{
	/// <summary>
	/// Pot type of BottomTrigger01 to 05 in order; the triggers sit at x = i·4 − 12, giving −8, −4,
	/// 0, 4 and 8.
	/// </summary>
	protected static readonly tPotType[] potTypes = { tPotType.NormalPot, tPotType.DoublePot, tPotType.ExtraBallPot, tPotType.DoublePot, tPotType.NormalPot };
	protected BallManager manager;
	protected CannonScript cannon;
	protected int maxRounds = 10;

	static AudioSource Sound(string name, GameObject parent, string clip)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip, length = 1f };
		return source;
	}

	/// <summary>
	/// Each template is tagged with its own name, so Shown(name) finds its live copies. Ball
	/// templates get a body of mass 2, which PlayTests divides by when it checks launch velocity.
	/// </summary>
	static GameObject Template(string name, bool withBody = true)
	{
		GameObject go = Obj(name);
		go.tag = name;
		go.AddComponent<TextMesh>();
		WithRenderer(go, name);
		if (withBody)
		{
			go.AddComponent<Rigidbody>().mass = 2f;
			go.AddComponent<SphereCollider>();
			go.AddComponent<KillBall>();
		}
		return Engine.MakeTemplate(go);
	}

	void GameScene()
	{
		Camera cam = MainCamera();
		Text("BoardTextHeader", null);
		Obj("LevelMaker").AddComponent<MakeLevel>().bgTexture = new Texture[0];
		Obj("PreviewContainer");
		GameObject hud = Obj("HUD");

		GameObject fxObject = Obj("FxManager");
		FxManager fx = fxObject.AddComponent<FxManager>();
		fx.gameCamera = fx.hudCamera = cam;
		fx.infoHudCenter = Obj("HudCenter", hud, 0f, 18f).transform;
		fx.soundFirstHit = Sound("SoundFirstHit", fxObject, "FirstHit");
		fx.soundHit = Sound("SoundHit", fxObject, "Hit");
		fx.soundWinnerHit = Sound("SoundWinnerHit", fxObject, "Winner");
		fx.soundPin = Sound("SoundPin", fxObject, "Pin");
		fx.soundPot = Sound("SoundPot", fxObject, "Pot");
		fx.soundEndRound = Sound("SoundEndRound", fxObject, "EndRound");
		fx.clipPotNormal = fx.clipPotDouble = fx.clipPotQuad = fx.clipPotExtra = new AudioClip { name = "PotClip", length = 1f };
		fx.clipEndBallCount = fx.clipEndTryAgain = fx.clipEndWin = fx.clipEndLose = new AudioClip { name = "EndClip", length = 1f };
		fx.fxText = Template("FxText", false);
		fx.fxTextBig = Template("FxTextBig", false);
		fx.textMsgExtraBall = Template("MsgExtraBall", false);
		fx.textMsgTryAgain = Template("MsgTryAgain", false);
		fx.textMsgWin = Template("MsgWin", false);
		fx.textMsgCongrats = Template("MsgCongrats", false);
		fx.textMsgLose = Template("MsgLose", false);
		// The balls-remaining message needs a txtBallsTotal child, so it is built by hand instead
		// of through Template.
		GameObject remaining = Obj("MsgBallsRemaining");
		remaining.tag = "MsgBallsRemaining";
		Text("txtBallsTotal", remaining);
		fx.textMsgBallsRemaining = Engine.MakeTemplate(remaining);

		GameObject managerObject = Obj("GameManager");
		BallManager bm = managerObject.AddComponent<BallManager>();
		bm.maxRounds = maxRounds;
		bm.ballTemplate = Template("Ball");
		bm.ballPreviewPhysicsTemplate = Template("PreviewBall");
		bm.ballPreviewStaticTemplate = Template("PreviewPoint");
		bm.textRounds = Text("TextRounds", hud);
		bm.textLevel = Text("TextLevel", hud);
		bm.gaugeLevel = Obj("Gauge", hud);
		bm.textPoints = Text("TextPoints", hud).gameObject;
		bm.textPot = Text("TextPot", hud).gameObject;
		bm.textPowerups = Text("TextPowerups", hud).gameObject;
		bm.textGoldLeft = Text("TextGoldLeft", hud).gameObject;
		bm.bottomPrizesOn = new Material { name = "PrizeOn" };
		bm.bottomPrizesOff = new Material { name = "PrizeOff" };
		GameObject triggers = Obj("BottomTriggers"), prizes = Obj("BottomPrizes");
		bm.bottomTriggers = triggers.transform;
		bm.bottomPrizes = prizes.transform;
		for (int i = 1; i <= 5; i++)
		{
			GameObject pot = Obj("BottomTrigger0" + i, triggers, i * 4f - 12f, 1f);
			pot.AddComponent<Collider>().isTrigger = true;
			BottomTrigger trigger = pot.AddComponent<BottomTrigger>();
			trigger.type = potTypes[i - 1];
			trigger.messageReceiver = fxObject;
			Obj("positionCue", pot);
		}
		// Prize labels, including the 03 variants that J9 expects to be hidden or shown when the
		// level finishes.
		foreach (string name in new[] { "Text_01", "Text_02", "Text_03", "Text_04", "Text_05", "Text_03A", "Text_03B", "TextPot_03" })
			WithRenderer(Text(name, prizes).gameObject);
		bm.pathAnim = Obj("PathAnim").AddComponent<Animation>();
		bm.pathAnim.length = 1f;

		GameObject panel = Obj("FrameFinish", null, 0f, 12f);
		FrameFinish finish = panel.AddComponent<FrameFinish>();
		bm.finishScreen = finish;
		Button<DoAdvanceLevelAndLoad>("cmdAdvance", panel, -4f, 0f);
		Button<DoCloseFrameFinish>("cmdBackToGame", panel, 0f, -3f).frameFinish = finish;
		Button<DoCloseFrameFinish>("cmdClose", panel, 4f, 0f).frameFinish = finish;
		GameObject labels = Obj("Labels", panel);
		foreach (string name in new[] { "lblTitleFinal", "lblTotalNewRecord", "lblTitlePause" }) Obj(name, labels);
		foreach (string name in new[] { "txtTarget", "txtMult", "txtBonus", "txtSpecial", "txtCommon", "txtRemainBalls", "txtEndPot", "txtTotal" }) Text(name, panel);
		GameObject receiver = Obj("Receiver");
		receiver.AddComponent<MessageProbe>();
		receiver.AddComponent<CheckShowIfFrameFinishHide>().targetGameObject = Obj("HudPanel", hud);
		finish.messageReceivers = new[] { receiver };
		Button<DoOpenFrameFinish>("cmdScores", null, 8f, 33f).objBallManager = bm;
		Obj("QuitApp").AddComponent<QuitApp>();

		GameObject cannonObject = Obj("Cannon", null, 0f, 30f);
		// Rotating 90 degrees about X turns forward from +Z to −Y, so the cannon first aims
		// straight down the board.
		cannonObject.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		CannonScript cs = cannonObject.AddComponent<CannonScript>();
		cs.mainCamera = cs.cameraInterface = cam;
		GameObject area = Obj("CannonArea", null, 0f, 25f);
		area.transform.position = new Vector3(0f, 25f, 5f);
		cs.colliderArea = area.AddComponent<Collider>();
		cs.colliderArea.size = new Vector3(20f, 20f, 1f);
		DoShowHideShoot showHide = area.AddComponent<DoShowHideShoot>();
		showHide.objBallManager = bm;
		showHide.objCannon = cs;
		cs.frameShoot = Obj("FrameShoot", hud, 0f, -9f).transform;
		Button<DoShoot>("cmdShoot", cs.frameShoot.gameObject, 0f, 6f).objCannon = cs;
		// Rotate steps of −30 and +30 degrees; J8 shows the angle held at 60 after further right
		// steps.
		DoCannonRotate left = Button<DoCannonRotate>("cmdLeft", cs.frameShoot.gameObject, -4f, 6f), right = Button<DoCannonRotate>("cmdRight", cs.frameShoot.gameObject, 4f, 6f);
		left.objCannon = right.objCannon = cs;
		left.step = -30f;
		right.step = 30f;
		cs.frameShootUp = Obj("FrameShootUp", hud, 0f, 9f).transform;
		Button<DoShootUp>("cmdShootUp", cs.frameShootUp.gameObject, 0f, 8f).objCannon = cs;
		cs.framePowerUps = Obj("FramePowerUps", hud).transform;
		Button<DoPowerUpPerfectPreview>("cmdPwrUp01", cs.framePowerUps.gameObject, -20f, 10f).objCannon = cs;
		Button<DoPowerUpKineticBall>("cmdPwrUp02", cs.framePowerUps.gameObject, 20f, 10f).objCannon = cs;
	}

	static void BoardScene()
	{
		GameObject board = Obj("Board");
		var pins = new[] {
			("C1", tPinType.Common, -6f, 20f), ("C2", tPinType.Common, -3f, 20f), ("T1", tPinType.Target, 0f, 20f), ("T2", tPinType.Target, 3f, 20f),
			("M1", tPinType.Multiplier, 6f, 20f), ("S1", tPinType.Special, -6f, 16f), ("S2", tPinType.Special, 6f, 16f) };
		// Every pin but C2 is made with true as Pin's last argument. All pins get
		// FlagPinAtCollision and PinFX, which J9's hits exercise.
		foreach (var (name, type, x, y) in pins)
		{
			GameObject pin = Pin(name, board, type, name != "C2");
			pin.transform.localPosition = new Vector3(x, y, 0f);
			pin.AddComponent<FlagPinAtCollision>();
			pin.AddComponent<PinFX>();
		}
		// The limits match the typed pins above: two targets, one multiplier and two specials.
		FlagNewPins flag = board.AddComponent<FlagNewPins>();
		flag.maxTarget = 2;
		flag.maxMultiplier = 1;
		flag.maxSpecial = 2;

		GameObject bumperObject = Obj("Bumper", board, 0f, 12f);
		ObjBumper bumper = bumperObject.AddComponent<ObjBumper>();
		// A kick of 4 on a ball of mass 2 gives the sideways speed of 2 that J9 expects after the
		// ring is hit.
		bumper.forceKick = 4f;
		// A black default and a white blink let J9 follow the blink through the cover's red
		// channel.
		bumper.matDefault = new Material { name = "BumperDefault", color = Color.black };
		bumper.matBlink = new Material { name = "BumperBlink", color = Color.white };
		bumper.bumperCover = Obj("Cover", bumperObject);
		WithRenderer(bumper.bumperCover);
		bumper.bumperSound = new AudioClip { name = "Bump", length = 1f };
		bumperObject.AddComponent<AudioSource>();
		GameObject ring = Obj("Ring", bumperObject);
		ring.AddComponent<SphereCollider>();
		// J9 hits the Ring and expects the Bumper to kick and sound, so the ring's collider
		// reports to rootBumper.
		ring.AddComponent<ObjBumperCollider>().rootBumper = bumper;
	}

	/// <summary>Globals in place, board 2 of chapter 1 selected, the game scene loaded and its path animation over.</summary>
	protected void StartBoard()
	{
		StartGlobals();
		Globals.SetSelectedBoard(1);
		Engine.RegisterScene("4_2D Game", GameScene);
		Engine.RegisterScene("board_A02", BoardScene);
		Application.LoadLevel("4_2D Game");
		// 1.5 seconds outlasts the 1-second path animation before any test step.
		Engine.Run(1.5f);
		manager = GameObject.Find("GameManager").GetComponent<BallManager>();
		cannon = GameObject.Find("Cannon").GetComponent<CannonScript>();
	}

	protected static string TextOf(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	protected static GameObject[] Balls() { return GameObject.FindGameObjectsWithTag("Ball"); }

	protected static GameObject Shoot()
	{
		Click(GameObject.Find("cmdShoot"));
		// The new ball is taken as the last one that FindGameObjectsWithTag returns.
		return Balls().Last();
	}

	protected static Collision Touch(GameObject ball, float speed = 10f)
	{
		// A contact moving down at the given speed against a +X normal; speed 0 gives a resting
		// touch.
		return new Collision { gameObject = ball, relativeVelocity = new Vector3(0f, -speed, 0f), contacts = new[] { new ContactPoint { normal = new Vector3(1f, 0f, 0f) } } };
	}

	protected static void Hit(string pin, GameObject ball) { GameObject.Find(pin).SendMessage("OnCollisionEnter", Touch(ball)); }

	/// <summary>
	/// Drops the ball into pot 1 to 5 by sending the trigger-enter message with the ball's
	/// collider.
	/// </summary>
	protected static void Pot(int number, GameObject ball) { GameObject.Find("BottomTrigger0" + number).SendMessage("OnTriggerEnter", ball.collider); }

	/// <summary>The live copies of a template, tagged with its name.</summary>
	protected static GameObject[] Shown(string templateName) { return GameObject.FindGameObjectsWithTag(templateName); }
}
