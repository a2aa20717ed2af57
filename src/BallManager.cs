/*
 * Runs one board of a ball-launching game. It launches balls and shows where a throw will go,
 * moves the main camera to follow live balls, and keeps score, rounds, pot, power-ups and the
 * round multiplier. Start lays out the screen rects, turns off collisions between some layer
 * pairs, builds a pool of static preview markers and starts the CustomUpdate loop. When the last
 * ball dies and no throw is left, EndRound clears round pins and starts PosEndRound. PosEndRound
 * waits for ReleasePosEndRound, then resets the round or finishes the level. ExtraBall and
 * PosExtraBall use the same wait-and-release pair of calls. roundMultiplier scales score, pot and
 * end-pot gains and goes back to 1 at every round end.
 */
using System;
using System.Collections;
using UnityEngine;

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

	/// <summary>
	/// Cached from the launcher's CannonScript the first time a non-accurate preview runs. Because
	/// it is static, every BallManager shares it.
	/// </summary>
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
		if (GameObject.Find("FxManager"))
		{
			myFxManager = (FxManager)GameObject.Find("FxManager").GetComponent("FxManager");
		}
		screenScale = new Vector2(Screen.width / 9f, Screen.height / 16f);
		if (Globals.IsAdVersion())
		{
			rectBallsCount = new Rect(-Screen.width * 0.03f, Screen.width * 0.1f, Screen.width * 0.15f, Screen.width * 0.15f);
			rectLevelCount = new Rect(Screen.width * 0.88f, Screen.width * 0.1f, Screen.width * 0.15f, Screen.width * 0.15f);
		}
		else
		{
			rectBallsCount = new Rect(-Screen.width * 0.03f, -Screen.width * 0.03f, Screen.width * 0.15f, Screen.width * 0.15f);
			rectLevelCount = new Rect(Screen.width * 0.88f, -Screen.width * 0.03f, Screen.width * 0.15f, Screen.width * 0.15f);
		}
		rectBack = new Rect(Screen.width * 0.182f, Screen.height * 0.941f, Screen.width * 0.277f, Screen.height * 0.026f);
		rectFront = new Rect(Screen.width * 0.182f, Screen.height * 0.941f, Screen.width * 0.0f, Screen.height * 0.026f);
		rectPoints = new Rect(Screen.width * 0.5f, Screen.height * 0.933f, Screen.width * 0.45f, Screen.height * 0.0378f);
		StartGameVars();
		// Balls use layer 8 and previews use layer 9, so real balls pass through previews and
		// previews pass through each other. Layer 10 ignores layer 0 and itself.
		Physics.IgnoreLayerCollision(0, 10);
		Physics.IgnoreLayerCollision(8, 9);
		Physics.IgnoreLayerCollision(9, 9);
		Physics.IgnoreLayerCollision(10, 10);
		previewContainer = GameObject.Find("PreviewContainer");
		// The markers are parked at y 300 and scaled like a real ball. Their KillBall component,
		// rigidbody and collider are removed, so they are plain visuals that NewPreviewBall moves
		// around. StartGameVars has set showPreview to false, so they start hidden.
		previewPoints = new GameObject[maxPreviewPoints];
		for (int i = 0; i < maxPreviewPoints; i++)
		{
			previewPoints[i] = (GameObject)Instantiate(ballPreviewStaticTemplate, new Vector3(0f, 300f, 0f), Quaternion.identity);
			previewPoints[i].transform.localScale = ballTemplate.transform.localScale;
			if (previewContainer != null)
			{
				previewPoints[i].transform.parent = previewContainer.transform;
			}
			KillBall killBall = (KillBall)previewPoints[i].GetComponent("KillBall");
			if (killBall != null)
			{
				Destroy(killBall);
			}
			previewPoints[i].tag = "BallPreview";
			previewPoints[i].layer = 9;
			previewPoints[i].active = showPreview;
			if (previewPoints[i].rigidbody != null)
			{
				Destroy(previewPoints[i].rigidbody);
			}
			if (previewPoints[i].collider != null)
			{
				Destroy(previewPoints[i].collider);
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
		// The flag is set to true first so the equality guard in ActivatePoolPoints does not
		// return early, and the off material really gets applied.
		isActivatedPoolPoints = true;
		ActivatePoolPoints(false);
		UpdateGUI();
	}

	/// <summary>
	/// Returns null when the launcher is null or CanThrowNewBall refuses. ballsInGame counts live
	/// balls and goes down in KillBall. ballsLaunched counts this round's throws and is checked
	/// against maxBallsAtStart + extraBalls.
	/// </summary>
	public virtual GameObject NewBall(GameObject launcher, double forceThrow)
	{
		GameObject ball = null;
		if (!CanThrowNewBall() || launcher == null)
		{
			return ball;
		}
		// Screen darkening stays off until KillBall finds no balls left.
		Globals.SetAppScreenCanDarken(false);
		ballsInGame++;
		ballsLaunched++;
		if (ballTemplate != null)
		{
			Vector3 position = launcher.transform.position;
			position += launcher.transform.forward * offsetForward;
			ball = (GameObject)Instantiate(ballTemplate, position, Quaternion.identity);
			ball.tag = "Ball";
			ball.layer = 8;
			// An impulse along the launcher's forward axis. A forceThrow of zero or less leaves
			// the ball at rest at the spawn point.
			if (forceThrow > 0)
			{
				Rigidbody rigidbody = (Rigidbody)ball.GetComponent(typeof(Rigidbody));
				rigidbody.AddForce(launcher.transform.forward * (float)forceThrow, ForceMode.Impulse);
			}
		}
		return ball;
	}

	/// <summary>
	/// Only runs when driven as a coroutine. With accurated false it places the static markers on a
	/// computed arc and ends at once. With accurated true it fires a short-lived physics ghost
	/// ball, at most once per previewPulse seconds.
	/// </summary>
	public virtual IEnumerator NewPreviewBall(GameObject launcher, double forceThrow, bool accurated)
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
			float angle = (objCannon.GetAngle() - 90) * Mathf.Deg2Rad;
			float time = 0f;
			for (int i = 0; i < maxPreviewPoints; i++)
			{
				// An impulse changes velocity by force / mass, so forceThrow 30 on mass 1.5 gives
				// 20 units/s. Gravity here is a fixed 20, not read from Physics.
				float speed = (float)(forceThrow / ballTemplate.rigidbody.mass);
				float gravity = 20f;
				float x = speed * time * Mathf.Cos(angle);
				// Example: with angle 0 and speed 20, the marker at t 0.5 sits at x 10, y -2.5.
				// With previewTime 1 and 10 markers, t steps 0, 0.1 … 0.9, so the first marker is
				// at the spawn point.
				float y = speed * time * Mathf.Sin(angle) - 0.5f * gravity * Mathf.Pow(time, 2f);
				// Tilts the arc in depth by the sine of the launcher parent's local x rotation.
				float z = y * Mathf.Sin(launcher.transform.parent.localEulerAngles.x * Mathf.Deg2Rad);
				if (previewPoints.Length > i)
				{
					previewPoints[i].transform.position = new Vector3(x, y, z) + launcher.transform.position + launcher.transform.forward * offsetForward;
				}
				time += previewTime / maxPreviewPoints;
			}
			yield break;
		}
		// If prevTime is ahead of TickCount, as after a wrap to negative values, prevTime is
		// reset. The throttle below then skips this call.
		if (Environment.TickCount - prevTime < 0)
		{
			prevTime = Environment.TickCount;
		}
		// With previewPulse 0.2, calls that come less than 200 ms after the last ghost do nothing.
		if (Environment.TickCount - prevTime < previewPulse * 1000f)
		{
			yield break;
		}
		prevTime = Environment.TickCount;
		if (ballTemplate == null)
		{
			yield break;
		}
		Vector3 position = launcher.transform.position;
		position += launcher.transform.forward * offsetForward;
		// The ghost copies the template's collider material, radius, center and rigidbody settings
		// so it bounces like a real ball. KillBall is removed, and the tag and layer are changed
		// so it ignores real balls and other ghosts.
		GameObject previewBall = (GameObject)Instantiate(ballPreviewPhysicsTemplate, position, Quaternion.identity);
		SphereCollider templateCollider = (SphereCollider)ballTemplate.GetComponent(typeof(SphereCollider));
		previewBall.transform.localScale = ballTemplate.transform.localScale;
		previewBall.collider.sharedMaterial = templateCollider.sharedMaterial;
		((SphereCollider)previewBall.GetComponent(typeof(SphereCollider))).radius = templateCollider.radius;
		((SphereCollider)previewBall.GetComponent(typeof(SphereCollider))).center = templateCollider.center;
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
		if (previewBall.GetComponent(typeof(Renderer)))
		{
			Renderer previewRenderer = (Renderer)previewBall.GetComponent(typeof(Renderer));
			previewRenderer.enabled = true;
		}
		if (previewBall.GetComponent(typeof(ParticleEmitter)) != null)
		{
			ParticleEmitter emitter = (ParticleEmitter)previewBall.GetComponent(typeof(ParticleEmitter));
			emitter.enabled = false;
		}
		KillBall killBall = (KillBall)previewBall.GetComponent("KillBall");
		if (killBall != null)
		{
			Destroy(killBall);
		}
		previewBall.tag = "BallPreview";
		previewBall.layer = 9;
		if (forceThrow > 0)
		{
			Rigidbody rigidbody = (Rigidbody)previewBall.GetComponent(typeof(Rigidbody));
			rigidbody.AddForce(launcher.transform.forward * (float)forceThrow, ForceMode.Impulse);
		}
		// The ghost lives for previewTimeAccurated seconds and is then destroyed.
		yield return new WaitForSeconds(previewTimeAccurated);
		Destroy(previewBall);
	}

	/// <summary>
	/// Does nothing when the state is unchanged. Otherwise every pooled marker is shown or hidden
	/// together.
	/// </summary>
	public virtual void ShowPreview(bool show)
	{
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

	/// <summary>
	/// Runs once per frame for the object's lifetime. It starts pathAnim once per board, then
	/// either follows the balls or snaps back to the full view.
	/// </summary>
	public virtual IEnumerator CustomUpdate()
	{
		while (true)
		{
			// firstUpdate is set back to true by StartGameVars, so a restarted board waits again
			// for the load, the pin flags and the ready state.
			if (firstUpdate && !Application.isLoadingLevel && Globals.GetSelectedBoardAllPinsFlagged() && Globals.IsReadyToPlay())
			{
				firstUpdate = false;
				pathAnim.Play();
				UpdateGUI();
			}
			// The camera follows only while balls are live, no new throw is allowed and the path
			// animation has stopped. Holding Fire1 keeps the full view unless a GUI screen or the
			// scores are showing.
			if (ballsInGame > 0 && !CanThrowNewBall() && !pathAnim.isPlaying && (!Input.GetButton("Fire1") || Globals.IsActiveScreenGUI() || IsShowingScores()))
			{
				float centerX = 0f;
				float centerY = 0f;
				GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
				// The bounds start at the full-view center with zero size, so that point is always
				// inside them. With balls at x -8 and 8, size.x is 16 and zoom becomes clamp(18,
				// 12, 17.8) = 17.8. A single ball leaves the size at zero, so zoom stays 12.
				Bounds bounds = new Bounds(new Vector3(0f, 17.8f, 0f), new Vector3(0f, 0f, 0f));
				if (balls.Length > 0)
				{
					if (balls.Length > 1)
					{
						foreach (GameObject ball in balls)
						{
							bounds.Encapsulate(new Vector3(ball.transform.position.x, ball.transform.position.y, 0f));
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
				float zoom = 12f;
				if (bounds.size.x > 12f)
				{
					zoom = Mathf.Clamp(bounds.size.x + 2f, 12f, 17.8f);
				}
				// The vertical spread is also used when it gives a wider view. A size.y of 16
				// gives 14, which beats 12.
				if (bounds.size.y > 12f && bounds.size.y / 2f + 6f > zoom)
				{
					zoom = Mathf.Clamp(bounds.size.y / 2f + 6f, 12f, 17.8f);
				}
				// When the ball count changes, the current camera pose is captured and newPosLerp
				// restarts from 0, so the move blends from where the camera is now.
				if (prevBallsInGame != ballsInGame)
				{
					newPosLerp = 0f;
					prevBallsInGame = ballsInGame;
					prevCamPos = Camera.main.transform.position;
					prevZoomSize = Camera.main.orthographicSize;
				}
				// The outer Lerp eases in from the full view 17.8 over zoomLerp. The inner one
				// blends from the captured size over newPosLerp.
				Camera.main.orthographicSize = Mathf.Lerp(17.8f, Mathf.Lerp(prevZoomSize, zoom, newPosLerp), zoomLerp);
				// zoomFactor is 0 at 17.8 and 1 at zoom 12. The camera center may drift ±2.9·f in
				// x and ±5.8·f around 17.8 in y. For zoom 14, f ≈ 0.655, so x is held to about
				// ±1.9.
				float zoomFactor = (17.8f - zoom) / 5.8f;
				float camX = Mathf.Lerp(0f, Mathf.Clamp(centerX, -2.9f * zoomFactor, 2.9f * zoomFactor), zoomLerp);
				float camY = Mathf.Lerp(17.8f, Mathf.Clamp(centerY, 17.8f - 5.8f * zoomFactor, 17.8f + 5.8f * zoomFactor), zoomLerp);
				Camera.main.transform.position = Vector3.Lerp(prevCamPos, new Vector3(camX, camY, -50f), newPosLerp);
			}
			else
			{
				// zoomLerp goes back to 0 so the next follow starts again from the full view.
				zoomLerp = 0f;
				Camera.main.orthographicSize = 17.8f;
				Camera.main.transform.position = new Vector3(0f, 17.8f, -50f);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Each blend factor grows by 0.01 per physics step and reaches 1 after about 100 steps. Small
	/// overshoot past 1 does no harm because Mathf.Lerp and Vector3.Lerp clamp t.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (newPosLerp < 1f)
		{
			newPosLerp += 0.01f;
		}
		if (zoomLerp < 1f)
		{
			zoomLerp += 0.01f;
		}
	}

	/// <summary>
	/// Sets labels Text_01 … Text_05 from the BottomTrigger children with the same numbers. Each
	/// label is the trigger type's pot multiplier times roundMultiplier, so 3 × 2 shows "x6". A
	/// missing child makes Find return null and the line throws.
	/// </summary>
	public virtual void UpdateMarcadores()
	{
		for (int i = 1; i <= 5; i++)
		{
			TextMesh textMesh = (TextMesh)bottomPrizes.Find("Text_" + i.ToString("00")).GetComponent(typeof(TextMesh));
			BottomTrigger bottomTrigger = (BottomTrigger)bottomTriggers.Find("BottomTrigger" + i.ToString("00")).GetComponent(typeof(BottomTrigger));
			textMesh.text = "x" + Globals.GetPotMultiplier(bottomTrigger.type) * roundMultiplier;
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

	/// <summary>
	/// Scaled by roundMultiplier, while SetEndPot stores the value as given.
	/// </summary>
	public virtual void AddEndPot(int value)
	{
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
		TextMesh textMesh = (TextMesh)textPowerups.GetComponent(typeof(TextMesh));
		textMesh.text = powerUpCounter.ToString();
	}

	public virtual bool ConsumePowerUp()
	{
		if (powerUpCounter > 0)
		{
			powerUpCounter--;
			TextMesh textMesh = (TextMesh)textPowerups.GetComponent(typeof(TextMesh));
			textMesh.text = powerUpCounter.ToString();
			return true;
		}
		return false;
	}

	public virtual bool IsActivatedPoolPoints()
	{
		return isActivatedPoolPoints;
	}

	/// <summary>
	/// The flag only changes inside the loop, so with no prize children it keeps its old value.
	/// </summary>
	public virtual void ActivatePoolPoints(bool activate)
	{
		if (isActivatedPoolPoints == activate)
		{
			return;
		}
		foreach (Transform prize in bottomPrizes)
		{
			if (activate)
			{
				prize.gameObject.renderer.material = bottomPrizesOn;
			}
			else
			{
				prize.gameObject.renderer.material = bottomPrizesOff;
			}
			isActivatedPoolPoints = activate;
		}
	}

	/// <summary>
	/// Only objects tagged "Ball" change the live count. The round ends only when none are left, no
	/// new throw is allowed and the path animation has stopped, unless the level is already
	/// finished.
	/// </summary>
	public virtual void KillBall(GameObject objBall)
	{
		if (objBall.CompareTag("Ball"))
		{
			Destroy(objBall);
			ballsInGame--;
			if (ballsInGame <= 0)
			{
				Globals.SetAppScreenCanDarken(true);
			}
			if (ballsInGame <= 0 && !CanThrowNewBall() && (!pathAnim.isPlaying || levelFinished))
			{
				EndRound();
			}
		}
		else
		{
			Destroy(objBall);
		}
	}

	public virtual int GetBallsInGame()
	{
		return ballsInGame;
	}

	/// <summary>
	/// The tag is cleared first because Destroy takes effect only at the end of the frame. Without
	/// this, the FindWithTag loop in EndRound would keep finding the same pin.
	/// </summary>
	public virtual void KillPin(GameObject objPin)
	{
		objPin.tag = string.Empty;
		Destroy(objPin);
	}

	public virtual void ExtraBall(GameObject ball)
	{
		StartCoroutine(PosExtraBall(ball));
		myFxManager.SendMessage("OnPreExtraBall", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Waits until ReleasePosExtraBall is called. pathAnim.Play comes before KillBall, so
	/// CanThrowNewBall is false and the KillBall check sees the animation playing: the round does
	/// not end, and the extra throw becomes available once the animation stops.
	/// </summary>
	public virtual IEnumerator PosExtraBall(GameObject ball)
	{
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
			KillBall(ball);
		}
		UpdateGUI();
	}

	public virtual void ReleasePosExtraBall()
	{
		flagWaitPosExtraBall = false;
	}

	/// <summary>
	/// Adds no rounds once the board is finished.
	/// </summary>
	public virtual void ExtraRound()
	{
		if (!IsBoardFinished())
		{
			numRoundsExtra++;
		}
		UpdateGUI();
	}

	/// <summary>
	/// Additive, while AddToRoundMultiplierMult multiplies. Both last until PosEndRound resets the
	/// value to 1.
	/// </summary>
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
		TextMesh textMesh = (TextMesh)textPot.GetComponent(typeof(TextMesh));
		textMesh.text = currentPot.ToString();
	}

	public virtual int GetCurrentPot()
	{
		return currentPot;
	}

	/// <summary>
	/// Each pointsToLevel boundary crossed grants one ExtraRound. With pointsToLevel 10000, score
	/// 9500 and 600 points at multiplier 2, the score goes to 10700, the level goes from 0 to 1,
	/// and one round is added.
	/// </summary>
	public virtual void AddToScore(int points)
	{
		int levelBefore = Mathf.FloorToInt(score / pointsToLevel);
		score += points * roundMultiplier;
		int levelAfter = Mathf.FloorToInt(score / pointsToLevel);
		for (int i = levelBefore; i < levelAfter; i++)
		{
			ExtraRound();
		}
		UpdateGUI();
	}

	public virtual void AddToScoreWithoutMultiplier(int points)
	{
		int levelBefore = Mathf.FloorToInt(score / pointsToLevel);
		score += points;
		int levelAfter = Mathf.FloorToInt(score / pointsToLevel);
		for (int i = levelBefore; i < levelAfter; i++)
		{
			ExtraRound();
		}
		UpdateGUI();
	}

	/// <summary>
	/// Skips the level check, so it never grants extra rounds. LevelFinish uses it for the
	/// remaining-rounds bonus.
	/// </summary>
	public virtual void AddToScoreRawValue(int points)
	{
		score += points;
		UpdateGUI();
	}

	public virtual bool CanThrowNewBall()
	{
		return ballsLaunched < maxBallsAtStart + extraBalls && numRounds + numRoundsExtra > 0 && !pathAnim.isPlaying && !levelFinished;
	}

	/// <summary>
	/// Same test as CanThrowNewBall but ignores whether the path animation is playing.
	/// </summary>
	public virtual bool HaveBallsToLaunch()
	{
		return ballsLaunched < maxBallsAtStart + extraBalls && numRounds + numRoundsExtra > 0 && !levelFinished;
	}

	/// <summary>
	/// Removes every pin tagged RemoveAtTheRoundEnd. A round is used up only if at least one
	/// existed. StartCoroutine runs PosEndRound up to its first yield at once, so the decrement
	/// happens before the outcome below is chosen. With 1 round left and a pin hit, the count drops
	/// to 0 and the lose message is sent.
	/// </summary>
	public virtual void EndRound()
	{
		bool pinHitted = false;
		for (GameObject pin = GameObject.FindWithTag("RemoveAtTheRoundEnd"); pin != null; pin = GameObject.FindWithTag("RemoveAtTheRoundEnd"))
		{
			pinHitted = true;
			KillPin(pin);
		}
		StartCoroutine(PosEndRound(pinHitted));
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

	/// <summary>
	/// After the release, the per-round state is reset: extra balls, throw count, multiplier and
	/// pool lights. The next round replays pathAnim and refreshes the prize labels for multiplier
	/// 1.
	/// </summary>
	public virtual IEnumerator PosEndRound(bool pinHitted)
	{
		flagWaitPosEndRound = true;
		if (pinHitted)
		{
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
		// The board counts as cleared only when every target pin was hit.
		if (Globals.selectedBoardHittedPins[(int)tPinType.Target] == Globals.selectedBoardMaxPins[(int)tPinType.Target])
		{
			// The expert flag is set when no base round was used up.
			bool achievmentExpert = numRounds == maxRounds;
			AchievementsManager.ProcessAchievementsEndBoard(achievmentExpert);
			// Each remaining round is worth 2000, so 3 + 1 rounds left adds 8000.
			remainBallsScore = (numRounds + numRoundsExtra) * 2000;
			AddToScoreRawValue(remainBallsScore);
			// 10 - numRounds + 1 is the same round number shown in UpdateGUI. With 7 rounds left
			// it is 4.
			finishScreen.DoFinalReport(score, 10 - numRounds + 1, stars);
		}
		else
		{
			finishScreen.DoFinalReport(score, 255, 0);
		}
	}

	/// <summary>
	/// levelFinished blocks further throws and freezes the rounds, level and gauge displays. The
	/// middle prize slot swaps its labels for the pot labels.
	/// </summary>
	public virtual void LevelDone()
	{
		levelFinished = true;
		TextMesh textMesh = (TextMesh)bottomPrizes.Find("Text_03A").GetComponent(typeof(TextMesh));
		textMesh.gameObject.active = false;
		textMesh = (TextMesh)bottomPrizes.Find("Text_03B").GetComponent(typeof(TextMesh));
		textMesh.gameObject.active = false;
		textMesh = (TextMesh)bottomPrizes.Find("TextPot_03").GetComponent(typeof(TextMesh));
		textMesh.gameObject.active = true;
		textMesh = (TextMesh)bottomPrizes.Find("Text_03").GetComponent(typeof(TextMesh));
		textMesh.gameObject.active = true;
	}

	public virtual void UpdateGUI()
	{
		if (!levelFinished)
		{
			if (textRounds != null)
			{
				// Shows the current round over the rounds left. 10 base rounds show "1 / 10".
				// After three rounds that hit pins, plus one extra round, it shows "4 / 8".
				textRounds.text = (10 - numRounds + 1).ToString() + " / " + (numRounds + numRoundsExtra).ToString();
			}
			if (textLevel != null)
			{
				textLevel.text = Mathf.FloorToInt(score / pointsToLevel).ToString();
			}
			if (gaugeLevel != null)
			{
				// The share of the current level filled. A score of 12500 with pointsToLevel 10000
				// scales the gauge to 0.25.
				float progress = score % pointsToLevel / pointsToLevel;
				Vector3 localScale = gaugeLevel.transform.localScale;
				localScale.x = progress;
				gaugeLevel.transform.localScale = localScale;
			}
		}
		TextMesh textMesh = (TextMesh)textPoints.GetComponent(typeof(TextMesh));
		textMesh.text = score.ToString();
		if (Globals.selectedBoardMaxPins != null)
		{
			textMesh = (TextMesh)textGoldLeft.GetComponent(typeof(TextMesh));
			// Gold left is the board's target pin count minus the target pins hit. It is skipped
			// while the board's pin counts are null.
			textMesh.text = (Globals.selectedBoardMaxPins[(int)tPinType.Target] - Globals.selectedBoardHittedPins[(int)tPinType.Target]).ToString();
		}
	}

	/// <summary>
	/// Draws the rounds and level boxes in the rects set up in Start, using customSkin.
	/// </summary>
	public virtual void OFF_OnGUI()
	{
		GUI.skin = customSkin;
		GUI.Box(rectBallsCount, "Rounds\n" + (numRounds + numRoundsExtra));
		GUI.Box(rectLevelCount, "Level\n" + Mathf.FloorToInt(score / pointsToLevel));
	}
}
