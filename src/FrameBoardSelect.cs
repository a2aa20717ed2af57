/*
 * Builds the board-selection grid for the selected level, using the bonus grid size on bonus
 * levels, and fills it from boardStart until it is full or the boards run out, showing each button
 * locked or unlocked with its best score.
 */
using UnityEngine;

[System.Serializable]
public class FrameBoardSelect : MonoBehaviour
{
	public ButtonBoard buttonBoard;
	public int boardStart = 0;
	public int cols = 3;
	public int rows = 3;
	public int colsBonus = 3;
	public int rowsBonus = 3;
	public float width = 12f;
	
	// Use this for initialization
	public virtual void  Start (){
		int currentCols = cols;
		int currentRows = rows;
		
		GameObject gameGlobals = GameObject.Find("Globals");
		
		// Nothing is built when no object named Globals exists in the scene.
		if(!gameGlobals) return;
		
		if(buttonBoard==null) return;
		
		if(Globals.levelsInfo[Globals.GetSelectedLevel()].bonusLevel)
		{
			currentCols = colsBonus;
			currentRows = rowsBonus;
		}
		
		for(int y=0; y<currentRows; y++)
		{
			for(int x=0; x<currentCols; x++)
			{
				if((x + y*currentCols + boardStart) >= Globals.levelsInfo[Globals.GetSelectedLevel()].boards.Length) return;
				
				ButtonBoard boardButton = Instantiate(buttonBoard) as ButtonBoard;

				boardButton.transform.parent = this.transform;
				boardButton.transform.localEulerAngles = Vector3.zero;
				// Columns are spread evenly from -width/2 to +width/2 and rows step down 5.25
				// units; with width 12 and 3 columns, x is -6, 0 and 6.
				boardButton.transform.localPosition = new Vector3((width/(currentCols-1)) * x - width/2f, -y*(5.25f) -5.25f, 0);
				
				boardButton.SetBoardNum(x + y * currentCols + boardStart);
				
				if(Globals.levelsInfo[Globals.GetSelectedLevel()].boards[x + y * currentCols + boardStart].boardUnlocked)
				{
					boardButton.SetLocked(false);
					boardButton.SetScore(Globals.levelsInfo[Globals.GetSelectedLevel()].boards[x + y*currentCols + boardStart].bestScore);
					boardButton.SetDoLoad(true);
				}
				else boardButton.SetLocked(true);
				
				boardButton.SetTutorial(Globals.levelsInfo[Globals.GetSelectedLevel()].boards[x + y*currentCols + boardStart].isTutorial);
			}
		}
	}
}
