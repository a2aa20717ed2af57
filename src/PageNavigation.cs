/*
 * Shows one page at a time from pages, with optional next/back buttons and an auto-advance timer.
 * Pages are either deactivated or moved off-screen to x = 200, with the current one at x = 0.
 */
using System;
using UnityEngine;

[Serializable]
public class PageNavigation : MonoBehaviour {
	public GameObject[] pages;
	public float autoAdvanceTime = 3;
	public bool cyclePages;
	public bool disableEnablePages = true;
	public GameObject cmdNext;
	public GameObject cmdBack;
	public tMusicType musicToPlay;
	private int currentPage;
	
	public void Start () {
		if(musicToPlay != tMusicType.None) Globals.PlayMusic(musicToPlay);
		// The first page is shown through Invoke rather than directly inside Start.
		Invoke("DoShowPage",0);
	}
	
	public void DoShowPage () {
		ShowPage(currentPage);
	}
	
	public void DoShowPrevPage () {
		ShowPage(currentPage-1);
	}
	
	public void DoShowNextPage () {
		ShowPage(currentPage+1);
	}
	
	public void ShowPage (int pageNum) {
		// With fewer than two pages nothing changes, and no auto-advance timer starts.
		if(pages.Length < 2) return;
		// Out-of-range numbers wrap when cycling (5 pages: -1 gives 4, 5 gives 0) and otherwise
		// clamp to the first or last page.
		if(pageNum < 0 || pageNum >= pages.Length) {
			if(cyclePages) {
				if(pageNum < 0) currentPage = pages.Length-1; else currentPage = 0;
			} else {
				if(pageNum < 0) currentPage = 0; else currentPage = pages.Length-1;
			}
		} else {
			currentPage = pageNum;
		}
		// The buttons are only managed when not cycling, since a cycling list has no ends.
		if(!cyclePages) {
			if(currentPage == 0) {
				if(cmdBack != null) cmdBack.SetActiveRecursively(false);
				if(cmdNext != null && !cmdNext.active) cmdNext.SetActiveRecursively(true);
			} else if(currentPage == pages.Length - 1) {
				if(cmdNext != null) cmdNext.SetActiveRecursively(false);
				if(cmdBack != null && !cmdBack.active) cmdBack.SetActiveRecursively(true);
			} else {
				if(cmdBack != null && !cmdBack.active) cmdBack.SetActiveRecursively(true);
				if(cmdNext != null && !cmdNext.active) cmdNext.SetActiveRecursively(true);
			}
		}
		for(int i = 0; i < pages.Length; i++) {
			if(disableEnablePages)pages[i].SetActiveRecursively(false);
			else {
				Vector3 objPos = pages[i].transform.position;
				objPos.x = 200;
				pages[i].transform.position = objPos;
			}
		}
		if(disableEnablePages) pages[currentPage].SetActiveRecursively(true);
		else {
			Vector3 objPos = pages[currentPage].transform.position;
			objPos.x = 0;
			pages[currentPage].transform.position = objPos;
		}
		if(autoAdvanceTime > 0) {
			// CancelInvoke restarts the countdown on every page change, so manual navigation
			// postpones the next automatic advance.
			CancelInvoke();
			Invoke("DoShowNextPage",autoAdvanceTime);
		}
	}
}
