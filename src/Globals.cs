using System;
using UnityEngine;

/// <summary>
/// Static hub for screens, audio, scores and board progress; GlobalsValues fills the shared asset
/// fields in its Awake, so they are null until that has run.
/// </summary>
[Serializable]
public class Globals : MonoBehaviour
{
	[NonSerialized] static public GUISkin	guiSkin;
	[NonSerialized] static public GameObject	screenAbout;
	[NonSerialized] static public GameObject	screenOptions;
	[NonSerialized] static public GameObject	screenQuitToMainMenu;
	[NonSerialized] static public GameObject	screenQuitToSystem;

	[NonSerialized] static public float	sizeX;
	[NonSerialized] static public float	sizeY;
    
	[NonSerialized] static public Rect	rectFullScreen;

  /// <summary>
  /// Copied from GlobalsValues; together with cameraAd it decides which branch CheckGamePiratao
  /// takes.
  /// </summary>
  [NonSerialized] static public bool	isAdVersion;
	[NonSerialized] static public Camera	cameraAd;
	[NonSerialized] static public AudioClip[]	musicClips;
	[NonSerialized] static public AudioClip[]	soundGUI;
	[NonSerialized] static public Material[]	pinMat;
	[NonSerialized] static public Material[]	pinMatHit;
	[NonSerialized] static public PhysicMaterial[]	pinPhysMat;
	[NonSerialized] static public int	scoreForEveryHit;
	[NonSerialized] static public int[]	scoreValue;
	[NonSerialized] static public int[]	scorePotMultiplier;
	[NonSerialized] static public int	scoreRemainBall;
	[NonSerialized] static public ClassLevelsInfo[]	levelsInfo;
	/// <summary>
	/// Six slots each, allocated and zeroed in Start; nothing in this class reads them.
	/// </summary>
	[NonSerialized] static public int[]	selectedBoardMaxPins;
	[NonSerialized] static public int[]	selectedBoardHittedPins;
	
	/// <summary>
	/// Any value other than ScreenNone makes IsActiveScreenGUI return true.
	/// </summary>
	[NonSerialized] static tScreenType	activeScreen = tScreenType.ScreenNone;
	[NonSerialized] static int	selectedLevel;
	[NonSerialized] static int	selectedBoard;

	[NonSerialized] static bool	initialUpdate = true;
	[NonSerialized] static bool	readyToPlay;

	[NonSerialized] static float	sleepTimeOut;
	
	[NonSerialized] static bool	endCredits;
	
	[NonSerialized] static AudioSource	currentMusicPlayer;
	[NonSerialized] static AudioSource	soundPlayer;
	[NonSerialized] static bool	soundEnabled = true;
	[NonSerialized] static float	soundVolume = 1f;
	/// <summary>
	/// Darken state captured when the first overlay opens from ScreenNone and restored when
	/// ScreenNone is shown again.
	/// </summary>
	[NonSerialized] static bool	prevCanSleepState = true;
	[NonSerialized] static tMusicType	currentMusic = tMusicType.None;
	
	[NonSerialized] static bool	gameFirstRun = false;
	/// <summary>
	/// Raise this and add a case to UpgradeToVersion; PreReadPlayerPrefs runs every step from the
	/// saved version + 1 up to this one.
	/// </summary>
	[NonSerialized] static int	gameVersion = 1;
	[NonSerialized] static int	gameSavedVersion;
	
	[NonSerialized] static Component	myInstance;
	
	[NonSerialized] static bool	isPiraton;
	
	[NonSerialized] static bool	selectedBoardAllPinsFlagged;

	/// <summary>
	/// Runs before Start, so myInstance and the original sleep timeout are set before anything else
	/// can use them.
	/// </summary>
	public virtual void Awake()
	{
		// Save this class instance
		myInstance = this;
		
		// Make the object persistent
		DontDestroyOnLoad(this.transform.gameObject);
		
		// Window runs in the background?
		Application.runInBackground = false;	// Shutdown background operation
		
		// Save current sleep timeout
		sleepTimeOut = Screen.sleepTimeout;
	}

	public virtual void Start()
	{
		// Reset pins status
		selectedBoardAllPinsFlagged = false;
		// Sized for six entries; callers must keep indices in 0..5.
		selectedBoardMaxPins = new int[6];
		selectedBoardHittedPins = new int[6];
		for (int i=0;i<6;i++)
		{
			selectedBoardMaxPins[i] = 0;
			selectedBoardHittedPins[i] = 0;
		}
		
		// Prepare a valid rectangle covering the whole screen
		rectFullScreen = new Rect(0, 0, Screen.width, Screen.height);
		
		// Compute GUI size unit
		sizeX = (float)Screen.width / 100;
		// sizeX and sizeY are one percent of the screen, so on 1280x720 sizeX is 12.8 and sizeY is
		// 7.2 GUI pixels.
		sizeY = (float)Screen.height / 100;
		
		// Get saved options (if exists)
		ReadPlayerPrefs();
		
		// Clear timeScale
		Time.timeScale = 1f;
		
		// Random seed init
		UnityEngine.Random.seed = Environment.TickCount;
		
		// Create the music and sound players
		currentMusicPlayer = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		currentMusicPlayer.playOnAwake = false;
		soundPlayer = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		soundPlayer.playOnAwake = false;
		
		currentMusicPlayer.bypassEffects = true;
		soundPlayer.bypassEffects = true;
		
		// Set maximum volume
		currentMusicPlayer.volume = 1f;	// soundVolume
		soundPlayer.volume = 1f;	// soundVolume
		
		// The check and the preload scene load happen 0.75 s later; CheckGamePiratao uses
		// myInstance, which Awake has already set.
		Invoke("DelayedStart", 0.75f);
	}
	
	/// <summary>
	/// Only a result of 1 stops loading; results 0 and -1 both go on to scene 1.
	/// </summary>
	public virtual void DelayedStart()
	{
		// First, check if the game is a release one
		if (CheckGamePiratao() == 1)
			isPiraton = true;
		else
			Application.LoadLevel(1);	// Load Preload level
	}
	
	public virtual void OnGUI()
	{
		if (isPiraton)
		{
			GUI.skin = guiSkin;
			// Window is centred: it starts at 10%/25% of the screen and covers 80%x50%.
			GUI.Window(0, new Rect(sizeX * 10, sizeY * 25, sizeX * 80, sizeY * 50), DoMyWindow, string.Empty);
			GUI.skin = null;
		}
	}
	
	public virtual void DoMyWindow(int windowID)
	{
		GUI.Label(new Rect(sizeX * 10, sizeY * 4, sizeX * 60, sizeY * 35), "An error contacting the licensing server has occured.\nPlease, check if your data connection is active and try again.");
		
		if (GUI.Button(new Rect(sizeX * 10, sizeY * 35, sizeX * 60, sizeY * 8), "Quit"))
			Application.Quit();
	}
	
	/// <summary>
	/// Always reports true and the setter does nothing, so the darken bookkeeping in ShowScreen has
	/// no effect.
	/// </summary>
	public static bool GetAppScreenCanDarken()
	{
		return true;
	}
  
	public static void SetAppScreenCanDarken(bool val)
	{
	}
	
	public static void SetSelectedBoardAllPinsFlagged(bool flag)
	{
		selectedBoardAllPinsFlagged = flag;
	}
	
	public static bool GetSelectedBoardAllPinsFlagged()
	{
		return selectedBoardAllPinsFlagged;
	}
	
	// PlayerPrefs
	
	public static void PreReadPlayerPrefs()
	{
		// Check if the game is running for the first time
		if (PlayerPrefs.HasKey("GameFirstRun"))
			gameFirstRun = false;
		else
		{
			gameFirstRun = true;
			// The key's presence is the marker; its stored value is never read.
			PlayerPrefs.SetInt("GameFirstRun", 0);	// Write dummy value :)
		}
		
		// Version control - get saved version
		if (PlayerPrefs.HasKey("GameSavedVersion"))
			gameSavedVersion = PlayerPrefs.GetInt("GameSavedVersion");
		
		// Check saved version against current code
		if (gameSavedVersion != gameVersion && gameSavedVersion > 0)
		{
			// Upgrade to any newer version
			for (int i=(gameSavedVersion + 1);i<=gameVersion;i++)
				UpgradeToVersion(i);
		}
		PlayerPrefs.SetInt("GameSavedVersion", gameVersion);
	}
	
	public static void UpgradeToVersion(int version)
	{
		switch (version)
		{
			// Wipes every stored key, including GameFirstRun and GameSavedVersion.
			case 2:
				// Ooops! I remembered that I need to save an Ad version flag, so... every player must restart the game scores... :(
				PlayerPrefs.DeleteAll();
				break;
		}
	}
	
	/// <summary>
	/// Needs levelsInfo already set by GlobalsValues.Awake; a null array throws on Length. Keys
	/// that are missing are written from the inspector defaults, so stored and in-memory values
	/// match afterwards.
	/// </summary>
	public static void ReadPlayerPrefs()
	{
		// Check if some preliminar operation must be taken before reading
		PreReadPlayerPrefs();
		
		if (PlayerPrefs.HasKey("SoundEnabled"))
			soundEnabled = (PlayerPrefs.GetInt("SoundEnabled") == 0) ? false : true;
		else
			PlayerPrefs.SetInt("SoundEnabled", (soundEnabled) ? 1 : 0);
		
		if (PlayerPrefs.HasKey("SoundVolume"))
			soundVolume = PlayerPrefs.GetFloat("SoundVolume");
		else
			PlayerPrefs.SetFloat("SoundVolume", soundVolume);
		
		// Level status
		for (int i=0;i<levelsInfo.Length;i++)
		{
			// Key format is prefix + chapter index, with "_" + board index for board keys, e.g.
			// "BBScr_1_3" for chapter 2, board 4.
			if (PlayerPrefs.HasKey("LUnlck_" + i))
				levelsInfo[i].levelUnlocked = (PlayerPrefs.GetInt("LUnlck_" + i) == 0) ? false : true;
			else
				PlayerPrefs.SetInt("LUnlck_" + i, (levelsInfo[i].levelUnlocked) ? 1 : 0);
			
			// Board status
			for (int j=0;j<levelsInfo[i].boards.Length;j++)
			{
				if (PlayerPrefs.HasKey("BUnlck_" + i + "_" + j))
					levelsInfo[i].boards[j].boardUnlocked = (PlayerPrefs.GetInt("BUnlck_" + i + "_" + j) == 0) ? false : true;
				else
					PlayerPrefs.SetInt("BUnlck_" + i + "_" + j, (levelsInfo[i].boards[j].boardUnlocked) ? 1 : 0);
					
				if (PlayerPrefs.HasKey("BBScr_" + i + "_" + j))
					levelsInfo[i].boards[j].bestScore = PlayerPrefs.GetInt("BBScr_" + i + "_" + j);
				else
					PlayerPrefs.SetInt("BBScr_" + i + "_" + j, levelsInfo[i].boards[j].bestScore);
					
				if (PlayerPrefs.HasKey("BBBU_" + i + "_" + j))
					levelsInfo[i].boards[j].bestBallsUsed = PlayerPrefs.GetInt("BBBU_" + i + "_" + j);
				else
					PlayerPrefs.SetInt("BBBU_" + i + "_" + j, levelsInfo[i].boards[j].bestBallsUsed);

				if (PlayerPrefs.HasKey("BS_" + i + "_" + j))
					levelsInfo[i].boards[j].stars = PlayerPrefs.GetInt("BS_" + i + "_" + j);
				else
					PlayerPrefs.SetInt("BS_" + i + "_" + j, levelsInfo[i].boards[j].stars);
			}
		}
	}
	
	/// <summary>
	/// Writes every chapter's unlock flag; boards are saved separately.
	/// </summary>
	public static void SaveLevelStats()
	{
		for (int i=0;i<levelsInfo.Length;i++)
		{
			// Do not save 'levelunlocked' of levels marked 'comin soon' (or previous value will remain unchanged)
			int	notComingSoon = (levelsInfo[i].comingSoon) ? 0 : 1;
			// A coming-soon chapter is written as 0 even if unlocked in memory.
			PlayerPrefs.SetInt("LUnlck_" + i, (levelsInfo[i].levelUnlocked) ? notComingSoon : 0);
		}
	}
	
	public static void SaveBoardStats(int idxLevel, int idxBoard)
	{
		// Tutorial boards are never written, so their stored values stay at the defaults written
		// on first read.
		if (!levelsInfo[idxLevel].boards[idxBoard].isTutorial)	// Don't save tutorial boards
		{
			PlayerPrefs.SetInt("BUnlck_" + idxLevel + "_" + idxBoard, (levelsInfo[idxLevel].boards[idxBoard].boardUnlocked) ? 1 : 0);
			PlayerPrefs.SetInt("BBScr_" + idxLevel + "_" + idxBoard, levelsInfo[idxLevel].boards[idxBoard].bestScore);
			PlayerPrefs.SetInt("BBBU_" + idxLevel + "_" + idxBoard, levelsInfo[idxLevel].boards[idxBoard].bestBallsUsed);
			PlayerPrefs.SetInt("BS_" + idxLevel + "_" + idxBoard, levelsInfo[idxLevel].boards[idxBoard].stars);
		}
	}
	
	public static int GetBoardBestScore(int idxLevel, int idxBoard)
	{
		return levelsInfo[idxLevel].boards[idxBoard].bestScore;
	}
	
	public static int GetCurrentBoardBestScore()
	{
		return levelsInfo[selectedLevel].boards[selectedBoard].bestScore;
	}
	
	public static int GetBoardBestBallsUsed(int idxLevel, int idxBoard)
	{
		return levelsInfo[idxLevel].boards[idxBoard].bestBallsUsed;
	}
	
	public static int GetCurrentBoardBestBallsUsed()
	{
		return levelsInfo[selectedLevel].boards[selectedBoard].bestBallsUsed;
	}
	
	// Set current stats
	
	public static void SetCurrentBoardStats(int score, int ballsUsed, int stars)
	{
		if (!levelsInfo[selectedLevel].boards[selectedBoard].isTutorial)	// Don't save tutorial boards
		{
			// Buid unlock status
			levelsInfo[selectedLevel].boards[selectedBoard].boardUnlocked = true;
			
			// Best score
			if (score > levelsInfo[selectedLevel].boards[selectedBoard].bestScore)
				levelsInfo[selectedLevel].boards[selectedBoard].bestScore = score;
			
			// Best balls used
			if (ballsUsed < levelsInfo[selectedLevel].boards[selectedBoard].bestBallsUsed)
				levelsInfo[selectedLevel].boards[selectedBoard].bestBallsUsed = ballsUsed;
			
			// Stars
			if (stars > levelsInfo[selectedLevel].boards[selectedBoard].stars)
				levelsInfo[selectedLevel].boards[selectedBoard].stars = stars;
		}
	}
	
	public static void SaveCurrentBoardStats()
	{
		SaveBoardStats(selectedLevel, selectedBoard);
	}
	
	/// <summary>
	/// Opening any overlay only adds to what is shown; only ScreenNone hides all four.
	/// </summary>
	public static void ShowScreen(tScreenType screen)
	{
		switch (screen)
		{
			case tScreenType.ScreenNone:
				SetAppScreenCanDarken(prevCanSleepState);

				screenAbout.active = false;
				screenOptions.active = false;
				screenQuitToMainMenu.active = false;
				screenQuitToSystem.active = false;
				break;
				
			case tScreenType.ScreenAbout:
				// Saved only when coming from no overlay, so switching between overlays keeps the
				// first saved value.
				if (activeScreen == tScreenType.ScreenNone)
					prevCanSleepState = GetAppScreenCanDarken();
					
				SetAppScreenCanDarken(true);
				
				screenAbout.active = true;
				break;

			case tScreenType.ScreenOptions:
				if (activeScreen == tScreenType.ScreenNone)
					prevCanSleepState = GetAppScreenCanDarken();
					
				SetAppScreenCanDarken(true);

				screenOptions.active = true;
				break;
				
			case tScreenType.ScreenQuitToMainMenu:
				if (activeScreen == tScreenType.ScreenNone)
					prevCanSleepState = GetAppScreenCanDarken();
					
				SetAppScreenCanDarken(true);
				screenQuitToMainMenu.active = true;
				break;
				
			case tScreenType.ScreenQuitToSystem:
				if (activeScreen == tScreenType.ScreenNone)
					prevCanSleepState = GetAppScreenCanDarken();
					
				SetAppScreenCanDarken(true);
				screenQuitToSystem.active = true;
				break;
		}
		
		// Save ativa screen
		activeScreen = screen;
	}
	
	public static bool IsActiveScreenGUI()
	{
		return (activeScreen == tScreenType.ScreenNone) ? false : true;
	}
	
	public static tScreenType GetActiveScreen()
	{
		return activeScreen;
	}
	
	public static bool IsReadyToPlay()
	{
		return readyToPlay;
	}
	
	public static void SetReadyToPlay(bool val)
	{
		readyToPlay = val;
	}
	
	public static string GetSelectedLevelName()
	{
		// selectedLevel must be 0..25; e.g. level 1, board 2 gives "board_B03".
		char[] alphabet = new char[] {'A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z'};
		
		return "board_" + alphabet[selectedLevel] + (selectedBoard + 1).ToString("00");
	}
	
	public static int GetSelectedLevel()
	{
		return selectedLevel;
	}
	
	public static void SetSelectedLevel(int level)
	{
		selectedLevel = level;
	}
	
	public static int GetSelectedBoard()
	{
		return selectedBoard;
	}
	
	public static void SetSelectedBoard(int board)
	{
		selectedBoard = board;
	}
	
	/// <summary>
	/// Returns 0 = next board in the same chapter, 1 = first board of the next chapter, 2 = last
	/// board of the last chapter, 3 = next chapter is coming soon. For case 3 the chapter is not
	/// unlocked, yet selection still moves to it when applying.
	/// </summary>
	public static int UnlockNextBoard(bool applyToSelectedLevelAndBoard)
	{
		// For the rest, save current stats
		int	board = selectedBoard;
		int	level = selectedLevel;
		int	result = -1;
		
		// 1) Save current values
		SaveBoardStats(level, board);

		// 2.1) Check if there is at least one more board within the chapter
		if (board < (levelsInfo[level].boards.Length - 1))
		{
			// 2.1.1) Yes, unlock next board
			board++;
			
			// 2.1.2) The board itself
			levelsInfo[level].boards[board].boardUnlocked = true;
			
			// 2.1.3) Save board now unlocked
			SaveBoardStats(level, board);
			
			// 2.1.4) Chapter is already unlocked, simply load the selection menu
			result = 0;
		}
		// 2.2) This is the last board within the chapter, is there anymore chapters?
		else if (level < (levelsInfo.Length - 1))
		{
			// 2.2.1) Yes, (try to) unlock next chapter
			board = 0;
			// Assumes the next chapter has at least one board.
			level++;

			// 2.2.2) Check if next chapter is valid
			if (!levelsInfo[level].comingSoon)
			{
				// 2.2.3) Yes, unlock chapter
				levelsInfo[level].levelUnlocked = true;
				
				// 2.2.4) The board itself
				levelsInfo[level].boards[board].boardUnlocked = true;
				
				// 2.2.5) Save board now unlocked
				SaveLevelStats();
				SaveBoardStats(level, board);
				
				// 2.2.6) Chapter is already unlocked, simply load the selection menu
				result = 1;
			}
			else // Leave 
				result = 3;
		}
		// 3) End of game!
		else
		{
			SaveLevelStats();
			SaveBoardStats(level, board);
			
			result = 2;
		}
		
		// Apply changes
		if (applyToSelectedLevelAndBoard)
		{
			selectedLevel = level;
			selectedBoard = board;
		}
		
		return result;
	}
	
	public static void AdvanceToNextBoardAndLoad()
	{
		// Unlock the next board and decide the correct level to operate with
		int	unlockResult = UnlockNextBoard(true);
		
		// These codes must match the return values of UnlockNextBoard.
		switch (unlockResult)
		{
			case 0: // Load next Board screen
				Application.LoadLevel("4_2D Game");
				break;
				
			case 1: // Load selection menu screen
				Application.LoadLevel("2_SelectMenu");
				break;
				
			case 2: // Load last level credits screen
				// Mark endcredits to avoid any popups that may uncalibrate the timescale
				SetEndCredits(true);
				
				Application.LoadLevel("5_FinalCredits");
				break;
				
			case 3: // Load a new level - coming soon!
				Application.LoadLevel("6_FinalComingSoon");
				break;
		}	
	}
	
	
	// Sound / Music functions
	
	public static bool IsSoundEnabled()
	{
		return soundEnabled;
	}
	
	public static void SetSoundEnabled(bool val)
	{
		soundEnabled = val;
		PlayerPrefs.SetInt("SoundEnabled", (soundEnabled) ? 1 : 0);
	}
	
	public static float GetSoundVolume()
	{
		return soundVolume;
	}
	
	public static void SetSoundVolume(float val)
	{
		soundVolume = val;
		PlayerPrefs.SetFloat("SoundVolume", soundVolume);
	}
	
	public static bool IsEndCredits()
	{
		return endCredits;
	}
	
	public static void SetEndCredits(bool value)
	{
		endCredits = value;
	}
	
	public static bool IsAdVersion()
	{
		return isAdVersion;
	}
	
	/// <summary>
	/// soundId values start at 1, so 1 maps to soundGUI[0]; None is skipped.
	/// </summary>
	public static void PlaySoundGUI(tSoundGUI soundId)
	{
		// Protective tests
		if (soundPlayer == null || !IsSoundEnabled())
			return;	// Silence!
			
		if (soundId != tSoundGUI.None)
		{
			// Configure the music player
			soundPlayer.ignoreListenerVolume = true;
			soundPlayer.clip = soundGUI[(int)soundId-1];
			soundPlayer.loop = false;
			
			// Play it now!
			soundPlayer.Play();
		}
	}
	
	public static void PlayMusic(tMusicType musicId)
	{
		// Protective tests
		if (currentMusicPlayer == null || !IsSoundEnabled())
		{
			// The request is remembered while muted so PlayCurrentMusic can start it later.
			currentMusic = musicId;	// It may change after IsSoundEnabled! :)
			return;	// Silence!
		}
			
		// A request should be made?
		if (musicId != currentMusic || !currentMusicPlayer.isPlaying)
		{
			// Save id
			currentMusic = musicId;
			
			// Configure the music player
			currentMusicPlayer.ignoreListenerVolume = true;
			
			// Check if source is valid
			switch (musicId)
			{
				case tMusicType.None:
					currentMusicPlayer.Stop();
					currentMusicPlayer.loop = false;
					currentMusicPlayer.clip = null;
					break;
					
				default:
					// Enum values start at 1, matching musicClips[0].
					currentMusicPlayer.clip = musicClips[(int)musicId - 1];
					break;
			}
			if (currentMusicPlayer.clip != null)
			{
				currentMusicPlayer.loop = true;

				// Play it now
				currentMusicPlayer.Play();
			}
		}
	}
	
	public static void PlayCurrentMusic()
	{
		PlayMusic(currentMusic);
	}
	
	public static void StopMusic()
	{
		currentMusicPlayer.Stop();
	}
	
	public static int GetNumBoardMusics()
	{
		// First three are the title, the multiball and the last level music, just
		// first contiguous songs and the last one is the 'level 2' ending song!
		int	nToSkip = 4;
		
		// e.g. 10 clips gives 10 - 4 + 1 = 7 board tracks; an empty array gives -3.
		return (musicClips != null) ? musicClips.Length - nToSkip + 1 : 0;
	}
	
	
	// Board related functions
	
	public static bool IsFirstRun()
	{
		return gameFirstRun;
	}
	
	public static int GetPotMultiplier(tPotType type)
	{
		// An empty or null array gives 0; otherwise type must be a valid index.
		return (scorePotMultiplier != null && scorePotMultiplier.Length > 0) ? scorePotMultiplier[(int)type] : 0;
	}
	
	/// <summary>
	/// Returns 1 only when genuine is false, 0 when the ad build has a camera or the check passes,
	/// and -1 when no check is available.
	/// </summary>
	public static int CheckGamePiratao()
	{
		if (isAdVersion == true && cameraAd != null)
		{
			// Yes, broadcast messages
			myInstance.BroadcastMessage("OnPirataQueNada", SendMessageOptions.DontRequireReceiver);
			
			// Return valid value
			return 0;
		}
		else
		// Check if the game is a valid/pirated release
		if (Application.genuineCheckAvailable)
		{
			// Check no pirated code is being used?
			if (Application.genuine == false)
			{
				// Yes, broadcast messages
				myInstance.BroadcastMessage("OnPirataConfirmado", SendMessageOptions.DontRequireReceiver);
				
				// Return valid value
				return 1;
			}
			else
			{
				// No, broadcast messages
				myInstance.BroadcastMessage("OnPirataQueNada", SendMessageOptions.DontRequireReceiver);
				
				// Return valid value
				return 0;
			}
		}
		else
		{
			// Broadcast 'indetermined state' message
			myInstance.BroadcastMessage("OnPirataIndeterminado", SendMessageOptions.DontRequireReceiver);
			
			// Return valid value
			return -1;
		}
	}
}
