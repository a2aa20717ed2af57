using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Runs one board: counts rounds and balls, applies the round multiplier to score and pot, drives
/// the aiming preview and the follow camera, and hands the final score to the finish screen.
/// </summary>
[Serializable]
public class BallManager : MonoBehaviour
{
	public GUISkin customSkin;

	public Texture2D gaugeBack;

	public Texture2D gaugeFront;

	public TextMesh textRounds;

	public TextMesh textLevel;

	public GameObject gaugeLevel;

	public GameObject ballTemplate;

	public GameObject ballPreviewPhysicsTemplate;

	public GameObject ballPreviewStaticTemplate;

	public float pointsToLevel;

	public int maxBallsAtStart;

	public int maxRounds;

	public int maxPreviewPoints;

	public float offsetForward;

	public float previewTime;

	public float previewTimeAccurated;

	public float previewPulse;

	public AudioSource playerPinFirstHit;

	public AudioClip pinSoundFirstHit;

	public AudioSource playerPin;

	public AudioClip pinSound;

	public GameObject textPoints;

	public GameObject textPot;

	public GameObject textPowerups;

	public GameObject textGoldLeft;

	public Transform bottomTriggers;

	public Transform bottomPrizes;

	public Material bottomPrizesOn;

	public Material bottomPrizesOff;

	public Animation pathAnim;

	public FrameFinish finishScreen;

	private FxManager myFxManager;

	private int prevTime;

	private int extraBalls;

	private Rect rectBallsCount;

	private Rect rectLevelCount;

	private Rect rectBack;

	private Rect rectFront;

	private Rect rectPoints;

	private Vector2 screenScale;

	private Vector3 prevCamPos;

	private float prevZoomSize;

	private GameObject previewContainer;

	private bool firstUpdate;

	private bool isActivatedPoolPoints;

	private float zoomLerp;

	private float newPosLerp;

	private GameObject bolaPreview;

	private GameObject[] previewPoints;

	private float pinSoundPitch;

	private int prevBallsInGame;

	private int ballsInGame;

	private int ballsLaunched;

	private int numRounds;

	private int numRoundsExtra;

	private bool levelFinished;

	private int score;

	private int remainBallsScore;

	private int stars;

	private int roundMultiplier;

	private bool showPreview;

	private int powerUpCounter;

	private int currentPot;

	private int endPot;

	private bool flagWaitPosEndRound;

	private bool flagWaitPosExtraBall;

	[NonSerialized]
	public static CannonScript objCannon;

	public BallManager()
	{
		pointsToLevel = 10000f;
		maxBallsAtStart = 1;
		maxRounds = 10;
		maxPreviewPoints = 10;
		offsetForward = 2f;
		previewTime = 1f;
		previewTimeAccurated = 1f;
		previewPulse = 0.2f;
		firstUpdate = true;
		pinSoundPitch = 1f;
		roundMultiplier = 1;
	}

	public virtual void Awake()
	{
		Globals.SetSelectedBoardAllPinsFlagged(false);
	}

	public virtual void Start()
	{
		if ((bool)UnityEngine.GameObject.Find("FxManager"))
		{
			myFxManager = (FxManager)UnityEngine.GameObject.Find("FxManager").GetComponent("FxManager");
		}
		screenScale = new UnityEngine.Vector2((float)UnityEngine.Screen.width / 9f, (float)UnityEngine.Screen.height / 16f);
		if (Globals.IsAdVersion())
		{
			rectBallsCount = new UnityEngine.Rect((float)(-UnityEngine.Screen.width) * 0.03f, (float)UnityEngine.Screen.width * 0.1f, (float)UnityEngine.Screen.width * 0.15f, (float)UnityEngine.Screen.width * 0.15f);
			rectLevelCount = new UnityEngine.Rect((float)UnityEngine.Screen.width * 0.88f, (float)UnityEngine.Screen.width * 0.1f, (float)UnityEngine.Screen.width * 0.15f, (float)UnityEngine.Screen.width * 0.15f);
		}
		else
		{
			rectBallsCount = new UnityEngine.Rect((float)(-UnityEngine.Screen.width) * 0.03f, (float)(-UnityEngine.Screen.width) * 0.03f, (float)UnityEngine.Screen.width * 0.15f, (float)UnityEngine.Screen.width * 0.15f);
			rectLevelCount = new UnityEngine.Rect((float)UnityEngine.Screen.width * 0.88f, (float)(-UnityEngine.Screen.width) * 0.03f, (float)UnityEngine.Screen.width * 0.15f, (float)UnityEngine.Screen.width * 0.15f);
		}
		rectBack = new UnityEngine.Rect((float)UnityEngine.Screen.width * 0.182f, (float)UnityEngine.Screen.height * 0.941f, (float)UnityEngine.Screen.width * 0.277f, (float)UnityEngine.Screen.height * 0.026f);
		rectFront = new UnityEngine.Rect((float)UnityEngine.Screen.width * 0.182f, (float)UnityEngine.Screen.height * 0.941f, (float)((float)UnityEngine.Screen.width) * 0.0f, (float)UnityEngine.Screen.height * 0.026f);
		rectPoints = new UnityEngine.Rect((float)UnityEngine.Screen.width * 0.5f, (float)UnityEngine.Screen.height * 0.933f, (float)UnityEngine.Screen.width * 0.45f, (float)UnityEngine.Screen.height * 0.0378f);
		StartGameVars();
		// Balls use layer 8, previews layer 9 and layer 10 is separate. Previews never collide
		// with balls or with each other.
		UnityEngine.Physics.IgnoreLayerCollision(0, 10);
		UnityEngine.Physics.IgnoreLayerCollision(8, 9);
		UnityEngine.Physics.IgnoreLayerCollision(9, 9);
		UnityEngine.Physics.IgnoreLayerCollision(10, 10);
		previewContainer = UnityEngine.GameObject.Find("PreviewContainer");
		previewPoints = new UnityEngine.GameObject[maxPreviewPoints];
		for (int i = 0; i < maxPreviewPoints; i++)
		{
			// Static preview points are parked at y 300, out of view. Their physics and KillBall
			// are stripped so they are never counted or collided with.
			previewPoints[i] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(ballPreviewStaticTemplate, new UnityEngine.Vector3(0f, 300f, 0f), UnityEngine.Quaternion.identity);
			previewPoints[i].transform.localScale = ballTemplate.transform.localScale;
			if (previewContainer != null)
			{
				previewPoints[i].transform.parent = previewContainer.transform;
			}
			KillBall killBall = (KillBall)previewPoints[i].GetComponent("KillBall");
			if (killBall != null)
			{
				UnityEngine.Object.Destroy(killBall);
			}
			previewPoints[i].tag = "BallPreview";
			previewPoints[i].layer = 9;
			previewPoints[i].active = showPreview;
			if (previewPoints[i].rigidbody != null)
			{
				UnityEngine.Object.Destroy(previewPoints[i].rigidbody);
			}
			if (previewPoints[i].collider != null)
			{
				UnityEngine.Object.Destroy(previewPoints[i].collider);
			}
		}
		pinSoundPitch = 1f;
		UpdateMarcadores();
		StartCoroutine("CustomUpdate");
	}

	public virtual void StartGameVars()
	{
		powerUpCounter = 0;
		prevBallsInGame = 0;
		ballsInGame = 0;
		ballsLaunched = 0;
		numRounds = maxRounds;
		numRoundsExtra = 0;
		levelFinished = false;
		endPot = 0;
		score = 0;
		remainBallsScore = 0;
		stars = 0;
		roundMultiplier = 1;
		showPreview = false;
		flagWaitPosEndRound = false;
		flagWaitPosExtraBall = false;
		firstUpdate = true;
		// Forces the flag to true first so the next call is not skipped by the equality check and
		// really switches every prize to the off material.
		isActivatedPoolPoints = true;
		ActivatePoolPoints(false);
		UpdateGUI();
	}

	public virtual UnityEngine.GameObject NewBall(UnityEngine.GameObject launcher, double forceThrow)
	{
		UnityEngine.GameObject gameObject = null;
		// Returns null when throwing is not allowed or there is no launcher.
		if (!CanThrowNewBall() || launcher == null)
		{
			return gameObject;
		}
		Globals.SetAppScreenCanDarken(false);
		ballsInGame++;
		ballsLaunched++;
		if (ballTemplate != null)
		{
			UnityEngine.Vector3 vector = default(UnityEngine.Vector3);
			vector = launcher.transform.position;
			vector += launcher.transform.forward * offsetForward;
			gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(ballTemplate, vector, UnityEngine.Quaternion.identity);
			gameObject.tag = "Ball";
			gameObject.layer = 8;
			if (!(forceThrow <= (double)0f))
			{
				UnityEngine.Rigidbody rigidbody = (UnityEngine.Rigidbody)gameObject.GetComponent(typeof(UnityEngine.Rigidbody));
				rigidbody.AddForce(launcher.transform.forward * (float)forceThrow, UnityEngine.ForceMode.Impulse);
			}
		}
		return gameObject;
	}

	public virtual IEnumerator NewPreviewBall(UnityEngine.GameObject launcher, double forceThrow, bool accurated)
	{
		if (launcher == null)
		{
			yield break;
		}
		if (!accurated)
		{
			if (objCannon == null)
			{
				objCannon = (CannonScript)launcher.GetComponent("CannonScript");
			}
			// The cannon angle is in degrees and is shifted by 90 before converting to radians.
			// 0.017453292 is π/180.
			float angle = (objCannon.GetAngle() - 90) * 0.017453292f;
			float time = 0f;
			for (int i = 0; i < maxPreviewPoints; i++)
			{
				// The impulse divided by the mass gives the launch speed, because
				// ForceMode.Impulse changes velocity by force / mass.
				float speed = (float)(forceThrow / ballTemplate.rigidbody.mass);
				float gravity = 20f;
				float x = speed * time * UnityEngine.Mathf.Cos(angle);
				// A fixed gravity of 20 is used for the arc. The drawn points therefore match the
				// live ball only when the physics gravity agrees with it.
				float y = speed * time * UnityEngine.Mathf.Sin(angle) - 0.5f * gravity * UnityEngine.Mathf.Pow(time, 2f);
				// The depth offset follows the parent's X tilt, so a tilted board keeps the points
				// on its surface.
				float z = y * UnityEngine.Mathf.Sin(launcher.transform.parent.localEulerAngles.x * 0.017453292f);
				if (previewPoints.Length > i)
				{
					previewPoints[i].transform.position = new UnityEngine.Vector3(x, y, z) + launcher.transform.position + launcher.transform.forward * offsetForward;
				}
				// The arc covers previewTime split into maxPreviewPoints steps. With the defaults
				// 1 and 10, points sit at t = 0, 0.1 … 0.9 s.
				time += previewTime / maxPreviewPoints;
			}
			yield break;
		}
		UnityEngine.GameObject previewBall = null;
		// Environment.TickCount wraps to a negative value after a long uptime, so the difference
		// can go negative. Resetting prevTime here lets the throttle below start working again
		// instead of staying blocked.
		if (Environment.TickCount - prevTime < 0)
		{
			prevTime = Environment.TickCount;
		}
		// Spawns at most one physics preview ball per previewPulse seconds. With the default 0.2
		// that is one every 200 ms.
		if (!(Environment.TickCount - prevTime >= previewPulse * 1000f))
		{
			yield break;
		}
		prevTime = Environment.TickCount;
		if (ballTemplate == null)
		{
			yield break;
		}
		UnityEngine.Vector3 position = default(UnityEngine.Vector3);
		position = launcher.transform.position;
		position += launcher.transform.forward * offsetForward;
		// The physics preview copies the real ball's collider and rigidbody settings so its path
		// matches a real throw. It lives for previewTimeAccurated seconds.
		previewBall = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(ballPreviewPhysicsTemplate, position, UnityEngine.Quaternion.identity);
		UnityEngine.SphereCollider templateCollider = (UnityEngine.SphereCollider)ballTemplate.GetComponent(typeof(UnityEngine.SphereCollider));
		previewBall.transform.localScale = ballTemplate.transform.localScale;
		previewBall.collider.sharedMaterial = templateCollider.sharedMaterial;
		((UnityEngine.SphereCollider)previewBall.GetComponent(typeof(UnityEngine.SphereCollider))).radius = templateCollider.radius;
		((UnityEngine.SphereCollider)previewBall.GetComponent(typeof(UnityEngine.SphereCollider))).center = templateCollider.center;
		previewBall.rigidbody.mass = ballTemplate.rigidbody.mass;
		previewBall.rigidbody.drag = ballTemplate.rigidbody.drag;
		previewBall.rigidbody.angularDrag = ballTemplate.rigidbody.angularDrag;
		previewBall.rigidbody.useGravity = ballTemplate.rigidbody.useGravity;
		previewBall.rigidbody.isKinematic = ballTemplate.rigidbody.isKinematic;
		previewBall.rigidbody.interpolation = ballTemplate.rigidbody.interpolation;
		previewBall.rigidbody.collisionDetectionMode = ballTemplate.rigidbody.collisionDetectionMode;
		previewBall.rigidbody.constraints = ballTemplate.rigidbody.constraints;
		if (previewContainer != null)
		{
			previewBall.transform.parent = previewContainer.transform;
		}
		if ((bool)(UnityEngine.Renderer)previewBall.GetComponent(typeof(UnityEngine.Renderer)))
		{
			UnityEngine.Renderer previewRenderer = (UnityEngine.Renderer)previewBall.GetComponent(typeof(UnityEngine.Renderer));
			previewRenderer.enabled = true;
		}
		if ((UnityEngine.ParticleEmitter)previewBall.GetComponent(typeof(UnityEngine.ParticleEmitter)) != null)
		{
			UnityEngine.ParticleEmitter emitter = (UnityEngine.ParticleEmitter)previewBall.GetComponent(typeof(UnityEngine.ParticleEmitter));
			emitter.enabled = false;
		}
		KillBall killBall = (KillBall)previewBall.GetComponent("KillBall");
		if (killBall != null)
		{
			UnityEngine.Object.Destroy(killBall);
		}
		previewBall.tag = "BallPreview";
		previewBall.layer = 9;
		if (!(forceThrow <= (double)0f))
		{
			UnityEngine.Rigidbody rigidbody = (UnityEngine.Rigidbody)previewBall.GetComponent(typeof(UnityEngine.Rigidbody));
			rigidbody.AddForce(launcher.transform.forward * (float)forceThrow, UnityEngine.ForceMode.Impulse);
		}
		yield return new UnityEngine.WaitForSeconds(previewTimeAccurated);
		UnityEngine.Object.Destroy(previewBall);
	}

	public virtual void ShowPreview(bool show)
	{
		// Skips the work when the state is unchanged.
		if (showPreview == show)
		{
			return;
		}
		showPreview = show;
		for (int i = 0; i < maxPreviewPoints; i++)
		{
			previewPoints[i].active = show;
		}
	}

	public virtual IEnumerator CustomUpdate()
	{
		while (true)
		{
			// Starts play once, after the level has loaded, all pins are flagged and Globals
			// reports it is ready.
			if (firstUpdate && !UnityEngine.Application.isLoadingLevel && Globals.GetSelectedBoardAllPinsFlagged() && Globals.IsReadyToPlay())
			{
				firstUpdate = false;
				pathAnim.Play();
				UpdateGUI();
			}
			if (ballsInGame > 0 && !CanThrowNewBall() && !pathAnim.isPlaying && (!UnityEngine.Input.GetButton("Fire1") || Globals.IsActiveScreenGUI() || IsShowingScores()))
			{
				float centerX = 0f;
				float centerY = 0f;
				UnityEngine.GameObject[] balls = UnityEngine.GameObject.FindGameObjectsWithTag("Ball");
				// The box starts as a zero-size point at the board centre (0, 17.8). Encapsulating
				// the balls therefore always keeps the centre inside it.
				UnityEngine.Bounds bounds = new UnityEngine.Bounds(new UnityEngine.Vector3(0f, 17.8f, 0f), new UnityEngine.Vector3(0f, 0f, 0f));
				if (balls.Length > 0)
				{
					if (balls.Length > 1)
					{
						foreach (UnityEngine.GameObject ball in balls)
						{
							bounds.Encapsulate(new UnityEngine.Vector3(ball.transform.position.x, ball.transform.position.y, 0f));
						}
						centerX = bounds.center.x;
						centerY = bounds.center.y;
					}
					else
					{
						centerX = balls[0].transform.position.x;
						centerY = balls[0].transform.position.y;
					}
				}
				// Orthographic size 17.8 shows the whole board and 12 is the closest zoom.
				// Example: a box 14 wide gives 16. A box 24 tall gives 24/2 + 6 = 18, which clamps
				// to 17.8.
				float zoom = 12f;
				if (!(bounds.size.x <= 12f))
				{
					zoom = UnityEngine.Mathf.Clamp(bounds.size.x + 2f, 12f, 17.8f);
				}
				if (!(bounds.size.y <= 12f) && !(bounds.size.y / 2f + 6f <= zoom))
				{
					zoom = UnityEngine.Mathf.Clamp(bounds.size.y / 2f + 6f, 12f, 17.8f);
				}
				// A change in the ball count restarts the pan from the current camera, so the view
				// moves smoothly to the new target.
				if (prevBallsInGame != ballsInGame)
				{
					newPosLerp = 0f;
					prevBallsInGame = ballsInGame;
					prevCamPos = UnityEngine.Camera.main.transform.position;
					prevZoomSize = UnityEngine.Camera.main.orthographicSize;
				}
				// The inner lerp eases from the previous size to the target. The outer lerp fades
				// in from the full-board size through zoomLerp.
				UnityEngine.Camera.main.orthographicSize = UnityEngine.Mathf.Lerp(17.8f, UnityEngine.Mathf.Lerp(prevZoomSize, zoom, newPosLerp), zoomLerp);
				// zoomFactor is 0 at full view (17.8) and 1 at closest zoom (12). It limits
				// panning to ±2.9 in x and ±5.8 in y around the centre, so the view stays on the
				// board.
				float zoomFactor = (17.8f - zoom) / 5.8f;
				float camX = UnityEngine.Mathf.Lerp(0f, UnityEngine.Mathf.Clamp(centerX, -2.9f * zoomFactor, 2.9f * zoomFactor), zoomLerp);
				float camY = UnityEngine.Mathf.Lerp(17.8f, UnityEngine.Mathf.Clamp(centerY, 17.8f - 5.8f * zoomFactor, 17.8f + 5.8f * zoomFactor), zoomLerp);
				UnityEngine.Camera.main.transform.position = UnityEngine.Vector3.Lerp(prevCamPos, new UnityEngine.Vector3(camX, camY, -50f), newPosLerp);
			}
			else
			{
				// Snaps back to the full-board view and resets the fade-in for the next follow.
				zoomLerp = 0f;
				UnityEngine.Camera.main.orthographicSize = 17.8f;
				UnityEngine.Camera.main.transform.position = new UnityEngine.Vector3(0f, 17.8f, -50f);
			}
			yield return null;
		}
	}

	public virtual void FixedUpdate()
	{
		// Steps of 0.01 per physics tick. At Unity's default 0.02 s step both blends take about 2
		// s.
		if (!(newPosLerp >= 1f))
		{
			newPosLerp += 0.01f;
		}
		if (!(zoomLerp >= 1f))
		{
			zoomLerp += 0.01f;
		}
	}

	public virtual void UpdateMarcadores()
	{
		UnityEngine.TextMesh textMesh = null;
		BottomTrigger bottomTrigger = null;
		for (int i = 1; i <= 5; i++)
		{
			textMesh = (UnityEngine.TextMesh)((UnityEngine.Component)bottomPrizes.Find(RuntimeServices.op_Addition("Text_", i.ToString("00")))).GetComponent(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh;
			bottomTrigger = (BottomTrigger)((UnityEngine.Component)bottomTriggers.Find(RuntimeServices.op_Addition("BottomTrigger", i.ToString("00")))).GetComponent(typeof(BottomTrigger)) as BottomTrigger;
			// Each pocket label shows its pot multiplier times the current round multiplier.
			textMesh.text = RuntimeServices.op_Addition("x", Globals.GetPotMultiplier(bottomTrigger.type) * roundMultiplier);
		}
	}

	public virtual bool IsLevelFinished()
	{
		return levelFinished;
	}

	public virtual int GetRemainBallsScore()
	{
		return remainBallsScore;
	}

	public virtual int GetEndPot()
	{
		return endPot;
	}

	public virtual void AddEndPot(int value)
	{
		// Pot values are scaled by the multiplier in effect when they are added.
		endPot += value * roundMultiplier;
	}

	public virtual void SetEndPot(int value)
	{
		endPot = value;
	}

	public virtual int GetPowerUpCounter()
	{
		return powerUpCounter;
	}

	public virtual bool HasPowerUp()
	{
		return powerUpCounter > 0;
	}

	public virtual void CollectPowerUp()
	{
		powerUpCounter++;
		UnityEngine.TextMesh textMesh = (UnityEngine.TextMesh)textPowerups.GetComponent(typeof(UnityEngine.TextMesh));
		textMesh.text = RuntimeServices.op_Addition(powerUpCounter, string.Empty);
	}

	public virtual bool ConsumePowerUp()
	{
		if (powerUpCounter > 0)
		{
			powerUpCounter--;
			UnityEngine.TextMesh textMesh = (UnityEngine.TextMesh)textPowerups.GetComponent(typeof(UnityEngine.TextMesh));
			textMesh.text = RuntimeServices.op_Addition(powerUpCounter, string.Empty);
			return true;
		}
		return false;
	}

	public virtual bool IsActivatedPoolPoints()
	{
		return isActivatedPoolPoints;
	}

	public virtual void ActivatePoolPoints(bool activate)
	{
		if (isActivatedPoolPoints == activate)
		{
			return;
		}
		UnityEngine.Transform transform = default(UnityEngine.Transform);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(bottomPrizes);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is UnityEngine.Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
			}
			transform = (UnityEngine.Transform)current;
			if (activate)
			{
				((UnityEngine.Component)transform).gameObject.renderer.material = bottomPrizesOn;
				UnityRuntimeServices.Update(enumerator, transform);
			}
			else
			{
				((UnityEngine.Component)transform).gameObject.renderer.material = bottomPrizesOff;
				UnityRuntimeServices.Update(enumerator, transform);
			}
			// The flag is only updated inside the loop. With no children under bottomPrizes it
			// keeps its previous value.
			isActivatedPoolPoints = activate;
		}
	}

	public virtual void KillBall(UnityEngine.GameObject objBall)
	{
		if (objBall.CompareTag("Ball"))
		{
			UnityEngine.Object.Destroy(objBall);
			ballsInGame--;
			if (ballsInGame <= 0)
			{
				Globals.SetAppScreenCanDarken(true);
			}
			// The round ends only when no ball is on the board and no further throw is possible.
			// While the path animation plays it also waits, unless the level is already won.
			if (ballsInGame <= 0 && !CanThrowNewBall() && (!pathAnim.isPlaying || levelFinished))
			{
				EndRound();
			}
		}
		else
		{
			UnityEngine.Object.Destroy(objBall);
		}
	}

	public virtual int GetBallsInGame()
	{
		return ballsInGame;
	}

	public virtual void KillPin(UnityEngine.GameObject objPin)
	{
		objPin.tag = string.Empty;
		UnityEngine.Object.Destroy(objPin);
	}

	public virtual void ExtraBall(UnityEngine.GameObject ball)
	{
		StartCoroutine(PosExtraBall(ball));
		myFxManager.SendMessage("OnPreExtraBall", SendMessageOptions.DontRequireReceiver);
	}

	public virtual IEnumerator PosExtraBall(UnityEngine.GameObject ball)
	{
		// Waits for ReleasePosExtraBall before granting the ball. Until then CanThrowNewBall stays
		// false.
		flagWaitPosExtraBall = true;
		while (flagWaitPosExtraBall)
		{
			yield return null;
		}
		extraBalls++;
		if (pathAnim != null)
		{
			pathAnim.Play();
		}
		if (ball != null)
		{
			// Removing the old ball after extraBalls has grown keeps KillBall from ending the
			// round.
			KillBall(ball);
		}
		UpdateGUI();
	}

	public virtual void ReleasePosExtraBall()
	{
		flagWaitPosExtraBall = false;
	}

	public virtual void ExtraRound()
	{
		if (!IsBoardFinished())
		{
			numRoundsExtra++;
		}
		UpdateGUI();
	}

	public virtual void AddToRoundMultiplierSum(int multiplier)
	{
		roundMultiplier += multiplier;
		UpdateMarcadores();
	}

	public virtual void AddToRoundMultiplierMult(int multiplier)
	{
		roundMultiplier *= multiplier;
		UpdateMarcadores();
	}

	public virtual void AddToPot(int points)
	{
		currentPot += points * roundMultiplier;
		UnityEngine.TextMesh textMesh = (UnityEngine.TextMesh)textPot.GetComponent(typeof(UnityEngine.TextMesh));
		textMesh.text = RuntimeServices.op_Addition(currentPot, string.Empty);
	}

	public virtual int GetCurrentPot()
	{
		return currentPot;
	}

	public virtual void AddToScore(int points)
	{
		// Awards one extra round for each pointsToLevel boundary crossed. Example: 9500 plus 1200
		// gives 10700, which crosses 10000 once, so one ExtraRound.
		int num = UnityEngine.Mathf.FloorToInt((float)score / pointsToLevel);
		score += points * roundMultiplier;
		int num2 = UnityEngine.Mathf.FloorToInt((float)score / pointsToLevel);
		for (int i = num; i < num2; i++)
		{
			ExtraRound();
		}
		UpdateGUI();
	}

	public virtual void AddToScoreWithoutMultiplier(int points)
	{
		int num = UnityEngine.Mathf.FloorToInt((float)score / pointsToLevel);
		score += points;
		int num2 = UnityEngine.Mathf.FloorToInt((float)score / pointsToLevel);
		for (int i = num; i < num2; i++)
		{
			ExtraRound();
		}
		UpdateGUI();
	}

	/// <summary>
	/// Adds points with neither the multiplier nor any extra round.
	/// </summary>
	public virtual void AddToScoreRawValue(int points)
	{
		score += points;
		UpdateGUI();
	}

	public virtual bool CanThrowNewBall()
	{
		// Unlike HaveBallsToLaunch, this also blocks throwing while the path animation plays.
		return ballsLaunched < maxBallsAtStart + extraBalls && numRounds + numRoundsExtra > 0 && !pathAnim.isPlaying && !levelFinished;
	}

	public virtual bool HaveBallsToLaunch()
	{
		return ballsLaunched < maxBallsAtStart + extraBalls && numRounds + numRoundsExtra > 0 && !levelFinished;
	}

	public virtual void EndRound()
	{
		bool flag = false;
		// KillPin clears the tag before calling Destroy. Destroy only takes effect at the end of
		// the frame, so without the cleared tag FindWithTag would keep returning the same object
		// and this loop would never end.
		for (UnityEngine.GameObject gameObject = UnityEngine.GameObject.FindWithTag("RemoveAtTheRoundEnd"); gameObject != null; gameObject = UnityEngine.GameObject.FindWithTag("RemoveAtTheRoundEnd"))
		{
			// Records whether anything was removed. PosEndRound only uses up a round when this is
			// true.
			flag = true;
			KillPin(gameObject);
		}
		// The coroutine holds the round-end bookkeeping until ReleasePosEndRound is called. The
		// Pre* messages below are sent in the meantime.
		StartCoroutine(PosEndRound(flag));
		if (levelFinished)
		{
			myFxManager.SendMessage("OnPreEndGameWin", SendMessageOptions.DontRequireReceiver);
		}
		else if (numRounds + numRoundsExtra > 0)
		{
			myFxManager.SendMessage("OnPreEndRound", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			myFxManager.SendMessage("OnPreEndGameLose", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual IEnumerator PosEndRound(bool pinHitted)
	{
		flagWaitPosEndRound = true;
		if (pinHitted)
		{
			// A round is consumed only when pins were removed and the board is not already won.
			// Ending a round with no hit costs nothing.
			if (!levelFinished)
			{
				numRounds--;
				UpdateGUI();
			}
		}
		else
		{
			UpdateGUI();
		}
		while (flagWaitPosEndRound)
		{
			yield return null;
		}
		// These resets happen after the release, so any effects still playing see the old
		// multiplier and ball counts.
		pinSoundPitch = 1f;
		extraBalls = 0;
		ballsLaunched = 0;
		roundMultiplier = 1;
		ActivatePoolPoints(false);
		if (levelFinished)
		{
			myFxManager.SendMessage("OnEndGameWin", SendMessageOptions.DontRequireReceiver);
			LevelFinish();
		}
		else if (numRounds + numRoundsExtra > 0)
		{
			myFxManager.SendMessage("OnEndRound", SendMessageOptions.DontRequireReceiver);
			pathAnim.Play();
			UpdateMarcadores();
		}
		else
		{
			myFxManager.SendMessage("OnEndGameLose", SendMessageOptions.DontRequireReceiver);
			LevelFinish();
		}
		GC.Collect();
	}

	public virtual void ReleasePosEndRound()
	{
		flagWaitPosEndRound = false;
	}

	public virtual int TotalRounds()
	{
		return numRounds + numRoundsExtra;
	}

	public virtual int GetRoundMultiplier()
	{
		return roundMultiplier;
	}

	public virtual bool IsBoardFinished()
	{
		return numRounds + numRoundsExtra <= 0 || levelFinished;
	}

	public virtual bool IsShowingScores()
	{
		return finishScreen.IsShowingScores();
	}

	public virtual void ShowScores()
	{
		if (!finishScreen.IsShowingScores())
		{
			finishScreen.DoReport(score, 0);
		}
	}

	public virtual void CloseScores()
	{
		if (finishScreen.IsShowingScores())
		{
			finishScreen.Close();
		}
	}

	public virtual void LevelFinish()
	{
		// Index 2 counts gold pins. The board counts as cleared only when every one of them was
		// hit.
		if (Globals.selectedBoardHittedPins[2] == Globals.selectedBoardMaxPins[2])
		{
			bool achievmentExpert = numRounds == maxRounds;
			AchievementsManager.ProcessAchievementsEndBoard(achievmentExpert);
			// Each remaining round, including extra ones, is worth 2000 points. Example: 3 rounds
			// left gives 6000.
			remainBallsScore = (numRounds + numRoundsExtra) * 2000;
			AddToScoreRawValue(remainBallsScore);
			// 10 - numRounds + 1 is the current round number. It assumes maxRounds is 10.
			finishScreen.DoFinalReport(score, 10 - numRounds + 1, stars);
		}
		else
		{
			finishScreen.DoFinalReport(score, 255, 0);
		}
	}

	public virtual void LevelDone()
	{
		levelFinished = true;
		UnityEngine.TextMesh textMesh = null;
		textMesh = (UnityEngine.TextMesh)((UnityEngine.Component)bottomPrizes.Find("Text_03A")).GetComponent(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh;
		((UnityEngine.Component)textMesh).gameObject.active = false;
		textMesh = (UnityEngine.TextMesh)((UnityEngine.Component)bottomPrizes.Find("Text_03B")).GetComponent(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh;
		((UnityEngine.Component)textMesh).gameObject.active = false;
		textMesh = (UnityEngine.TextMesh)((UnityEngine.Component)bottomPrizes.Find("TextPot_03")).GetComponent(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh;
		((UnityEngine.Component)textMesh).gameObject.active = true;
		textMesh = (UnityEngine.TextMesh)((UnityEngine.Component)bottomPrizes.Find("Text_03")).GetComponent(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh;
		((UnityEngine.Component)textMesh).gameObject.active = true;
	}

	public virtual void UpdateGUI()
	{
		if (!levelFinished)
		{
			if (textRounds != null)
			{
				// Shows the current round number and the rounds left, including extra ones.
				textRounds.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition((10 - numRounds + 1).ToString(), " / "), (numRounds + numRoundsExtra).ToString());
			}
			if (textLevel != null)
			{
				textLevel.text = UnityEngine.Mathf.FloorToInt((float)score / pointsToLevel).ToString();
			}
			if (gaugeLevel != null)
			{
				// The fraction of progress towards the next level. Example: a score of 25000 with
				// a pointsToLevel of 10000 gives 0.5.
				float num = (float)(score % pointsToLevel / pointsToLevel);
				UnityEngine.Vector3 localScale = gaugeLevel.transform.localScale;
				localScale.x = num;
				gaugeLevel.transform.localScale = localScale;
			}
		}
		UnityEngine.TextMesh textMesh = (UnityEngine.TextMesh)textPoints.GetComponent(typeof(UnityEngine.TextMesh));
		textMesh.text = score.ToString();
		if (!(typeof(Globals) == null) && !(Globals.selectedBoardMaxPins == null))
		{
			textMesh = (UnityEngine.TextMesh)textGoldLeft.GetComponent(typeof(UnityEngine.TextMesh));
			textMesh.text = RuntimeServices.op_Addition(string.Empty, Globals.selectedBoardMaxPins[2] - Globals.selectedBoardHittedPins[2]);
		}
	}

	public virtual void OFF_OnGUI()
	{
		UnityEngine.GUI.skin = customSkin;
		UnityEngine.GUI.Box(rectBallsCount, RuntimeServices.op_Addition("Rounds\n", numRounds + numRoundsExtra));
		UnityEngine.GUI.Box(rectLevelCount, RuntimeServices.op_Addition("Level\n", UnityEngine.Mathf.FloorToInt((float)score / pointsToLevel)));
	}
}
