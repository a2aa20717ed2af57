using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class ClassBoardsInfo {
	public bool boardUnlocked;
	public int bestScore;
	public int bestBallsUsed = 255;
	public int stars;
	public bool isTutorial;
}

[Serializable]
public class ClassLevelsInfo {
	/// <summary>
	/// A new level starts as coming soon and locked.
	/// </summary>
	public bool comingSoon = true;
	public bool levelUnlocked;
	public bool bonusLevel;
	public ClassBoardsInfo[] boards;
}
