/*
 * Holds serializable board and level progress records, plus a component that stores text effect
 * descriptions.
 */
using UnityEngine;
using System;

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
	public bool comingSoon = true;
	public bool levelUnlocked;
	public bool bonusLevel;
	public ClassBoardsInfo[] boards;
}

[Serializable]
public class FxText : MonoBehaviour {
	public FxTextType[] fxText;
	
	public virtual void Start () {
		// Replaces any assigned array with one of two null entries.
		fxText = new FxTextType[2];
	}
}
