using UnityEngine;

/// <summary>
/// The first scene (build index 0) as the engine would hold it: an object "Globals" with the
/// inspector values of GlobalsValues, its four overlay screens, and Globals.
/// </summary>
public static class FirstScene
{
	public static GameObject Build()
	{
		GameObject globals = new GameObject("Globals");
		GlobalsValues values = globals.AddComponent<GlobalsValues>();
		values.guiSkin = new GUISkin();
		values.screenAbout = Screen("ScreenAbout", globals);
		values.screenOptions = Screen("ScreenOptions", globals);
		values.screenQuitToMainMenu = Screen("ScreenQuitToMainMenu", globals);
		values.screenQuitToSystem = Screen("ScreenQuitToSystem", globals);
		values.musicClips = Clips("Music", 6);
		values.soundGUI = Clips("SoundGUI", 8);
		values.pinMat = Materials("Pin");
		values.pinMatHit = Materials("PinHit");
		values.pinPhysMat = new PhysicMaterial[6];
		for (int i = 0; i < 6; i++) values.pinPhysMat[i] = new PhysicMaterial { name = "PinPhys" + i };
		values.scoreForEveryHit = 0;
		values.scoreValue = new int[] { 0, 10, 100, 50, 50, 500 };
		values.scorePotMultiplier = new int[] { 1, 2, 4 };
		values.scoreRemainBall = 2000;
		values.levelsInfo = new ClassLevelsInfo[] {
			Chapter(true, false, false, 0, 1),
			Chapter(false, false, true, -1, -1),
			Chapter(false, true, false, -1, -1)
		};
		values.levelsInfo[0].boards[0].isTutorial = true;
		globals.AddComponent<Globals>();
		return globals;
	}

	static GameObject Screen(string name, GameObject parent)
	{
		GameObject screen = new GameObject(name);
		screen.transform.parent = parent.transform;
		screen.active = false;
		return screen;
	}

	static AudioClip[] Clips(string prefix, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = prefix + (i + 1), length = 60f };
		return clips;
	}

	// One blank material a pin type, told apart by name and colour.
	static Material[] Materials(string prefix)
	{
		Material[] materials = new Material[6];
		for (int i = 0; i < 6; i++) materials[i] = new Material { name = prefix + i, color = new Color(i / 5f, 0f, 1f - i / 5f) };
		return materials;
	}

	// A chapter of three boards, those from firstOpen to lastOpen unlocked.
	static ClassLevelsInfo Chapter(bool unlocked, bool comingSoon, bool bonus, int firstOpen, int lastOpen)
	{
		ClassLevelsInfo chapter = new ClassLevelsInfo { levelUnlocked = unlocked, comingSoon = comingSoon, bonusLevel = bonus, boards = new ClassBoardsInfo[3] };
		for (int j = 0; j < 3; j++)
			chapter.boards[j] = new ClassBoardsInfo { boardUnlocked = j >= firstOpen && j <= lastOpen };
		return chapter;
	}
}
