/*
 * Runs the credits screen in one of two modes set by the global end-credits flag: paged one credit
 * at a time by clicks or a repeating timer, or played through automatically in repeated passes. A
 * credit is shown by moving it to x 0 and hidden at x 100.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FinalCredits : MonoBehaviour
{
	public GameObject[] credits;
	public float autoPlayCreditsTime = 3f;
	public GameObject touchToContinue;
	
	private bool isPlayingCredits = false;
	private float timeCreditsFrame = 3f;
	private int currentCredit = 0;
	private bool firstLoopDone = false;
	
	public virtual void  Start (){
		if(touchToContinue!=null) touchToContinue.SetActiveRecursively(false);
		
		if(!Globals.IsEndCredits())
		{
			Globals.PlayMusic(tMusicType.Credits);
			if(touchToContinue!=null) touchToContinue.SetActiveRecursively(true);
			
			// Zero delay routes the first page through the normal paging path, which also
			// schedules auto-advance.
			Invoke("DoShowNextCredit",0);
		}
		else
		{
			Globals.PlayMusic(tMusicType.GameOver);
			StartCoroutine("CustomUpdate");
		}
	}

	public virtual IEnumerator CustomUpdate(){
		while(true)
		{
			yield return null;
			
			// Starts a pass only once the previous one has finished.
			if(!isPlayingCredits) StartCoroutine( ShowCredits() );
		}
	}

	public virtual void DoShowNextCredit()
	{
		if(isPlayingCredits) return;
		
		int i;
		
		// Wraps to index 1 rather than 0, so element 0 is skipped during paging; with three
		// credits the order is 1, 2, 1, 2.
		if((currentCredit+1)<credits.Length) currentCredit++;
		else currentCredit = 1;
		
		if(currentCredit<1) currentCredit = 1;
		
		for(i=0;i<credits.Length;i++)
		{
			Vector3 v3p = credits[i].transform.position;
			v3p.x = 100f;
			credits[i].transform.position = v3p;
		}
		
		Vector3 v3pos = credits[currentCredit].transform.position;
		v3pos.x = 0;
		credits[currentCredit].transform.position = v3pos;
		
		if(autoPlayCreditsTime > 0)
		{
			// Cancelling first keeps a click from stacking a second pending auto-advance.
			CancelInvoke();
			Invoke("DoShowNextCredit", autoPlayCreditsTime);
		}
	}
	
	public virtual IEnumerator ShowCredits(){
		GameObject credit = null;
		int idx;
		int starterCredits = 0;
		
		isPlayingCredits = true;
		
		if(!Globals.IsEndCredits())
		{
			if(touchToContinue!=null) touchToContinue.SetActiveRecursively(true);
			starterCredits = 1;
		}
		else
		{
			Globals.SetEndCredits(false);
		}
		
		for(idx=starterCredits; idx<credits.Length; idx++)
		{
			credit = credits[idx];
			currentCredit = idx;
			
			Vector3 tpos = credit.transform.position;
			
			tpos.x = 0;
			credit.transform.position = tpos;
			
			yield return new WaitForSeconds(timeCreditsFrame);
			
			tpos = credit.transform.position;
			
			tpos.x = 100f;
			credit.transform.position = tpos;
		}
		
		isPlayingCredits = false;
		
		if(!firstLoopDone)
		{
			if(touchToContinue!=null) touchToContinue.SetActiveRecursively(true);
			firstLoopDone = true;
		}
	}
}
