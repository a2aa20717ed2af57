using System;
using UnityEngine;

[Serializable]
public class MakeLevel : MonoBehaviour
{
	public Texture[]	bgTexture;
	public bool	useBgTextureList;
	
	bool	levelLoadStarted;

	/// <summary>
	/// The header is set right away, while the board scene is still loading asynchronously.
	/// </summary>
	public virtual void Start()
	{
		// Flag start of operations
		levelLoadStarted = true;
		
		// Load all sublevels
		LoadScene(Globals.GetSelectedLevelName());
		
		// Hold info on title text
		TextMesh text = (TextMesh)GameObject.Find("BoardTextHeader").GetComponent(typeof(TextMesh));
		
		// Update the falling arrow text
		if (Globals.levelsInfo != null && Globals.levelsInfo[Globals.GetSelectedLevel()].boards[Globals.GetSelectedBoard()].isTutorial)
			text.text = "Tutorial";
		else
			text.text = "Chapter " + (Globals.GetSelectedLevel()+1) + " - Board " + (Globals.GetSelectedBoard()+1).ToString("00");
		
		// Wait for load to finish
		StartCoroutine("CustomUpdate");
	}
	
	public virtual System.Collections.IEnumerator CustomUpdate()
	{
		// Loops every frame until Cannon and Board are both found; ready is set and GC runs once
		// they are.
		while (levelLoadStarted)
		{
			// Pausa este processo em esta linha até a próxima iteração de atualização.
			yield return null;
			
			// Tudo carregou?
			if (!Application.isLoadingLevel)
			{
				// Local aux vars
				GameObject	cannon;
				GameObject	board;
				
				// Find cannon & board
				cannon = GameObject.Find("Cannon");
				board = GameObject.Find("Board");
				
				// Check if all is ok
				if (cannon != null && board != null)
				{
					// Flag end of load ops
					levelLoadStarted = false;
					
					// Setup board texture (if exists internally)
					if (useBgTextureList)
					{
						GameObject	boardBG = board.transform.Find("BoardBackground").gameObject;
						// The texture is picked by board index, wrapping; e.g. board 7 with 3
						// textures uses index 1.
						boardBG.renderer.material.mainTexture = bgTexture[Globals.GetSelectedBoard() % bgTexture.Length];
					}
					
					// All ok - adjust parent of cannon (makes easier aim, scale, etc.)
					cannon.transform.parent = board.transform;
					
					// Setup an indicator that we can start playing
					Globals.SetReadyToPlay(true);
					
					// Call the Garbage Collector
					GC.Collect();
				}
			}
		}
	}

	public virtual void LoadScene(string boardName)
	{
		// Load level with additive option (mesh, collider, etc.)
		Application.LoadLevelAdditiveAsync(boardName);
	}
}
