/*
 * Measures frame rate in a coroutine that samples realtimeSinceStartup once per frame and averages
 * per-frame FPS over each updateInterval. The result goes to GetFPS, an optional TextMesh and an
 * optional low-FPS alert icon. OnEnable and OnDisable start and stop the coroutine, guarded by
 * isEnabled so only one copy runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FPSCounter : MonoBehaviour  
{
	public float updateInterval = 1.0f;

	public TextMesh textComponent = null;
	public bool useAlertIcon = false;
	public GameObject alertIcon = null;
	public float minFpsThreshold = 15.0f;

	private float accum = 0.0f;
	private int frames = 0;
	private float timeleft = 0.0f;

	private float fps = 15.0f;
	
	private double lastSample = 0.0;
	private int gotIntervals = 0;
	
	private bool isEnabled = false;
	
	public virtual void Start()
	{
		timeleft = updateInterval;
    	lastSample = Time.realtimeSinceStartup;
	}
	
	public virtual void OnEnable()
	{
		if(!isEnabled)
		{
			isEnabled = true;
			StartCoroutine("FPSUpdate");
		}
	}
	
	public virtual void OnDisable()
	{
		if(isEnabled == true)
		{
			isEnabled = false;
			StopCoroutine("FPSUpdate");
		}
	}
	
	public virtual float GetFPS()
	{
		return fps;
	}
	
	public virtual bool HasFPS()
	{
		// The first interval ends on the coroutine's very first step, because OnEnable starts it
		// before Start sets lastSample and timeleft. That interval holds a single delta measured
		// from zero, so three completed intervals are required before the value counts.
		return gotIntervals > 2;
	}
	
	public virtual IEnumerator FPSUpdate ()
	{
		while(true)
		{
			++frames;
			
			float newSample = Time.realtimeSinceStartup;
			double deltaTime = newSample - lastSample;
			lastSample = newSample;
			
			timeleft -= (float)deltaTime;
			// Averages per-frame rates rather than dividing frames by elapsed time. For example,
			// frames of 0.01 s and 0.03 s give (100 + 33.3) / 2 = 66.7, not 2 / 0.04 = 50.
			accum += ( 1.0f / (float)deltaTime );
			if( timeleft <= 0.0 )
			{
				// Update fps display only in intervals
				
				// display the fps as sum of all inbetween frames
				fps = accum/frames;
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
				
				++gotIntervals;
				
				if(textComponent != null)
					textComponent.text = fps.ToString("f2");
				
				// In alert mode, the text is hidden by deactivating this object's tree and then
				// reactivating only the root. The icon shows only while fps is below
				// minFpsThreshold.
				if(useAlertIcon)
				{
					if(textComponent != null)
					{
						if(textComponent.gameObject.active)
						{
							gameObject.SetActiveRecursively(false); // Disable text mesh
							gameObject.active = true; // Re-enable parent object
						}
					}
								
					if(alertIcon != null)
					{
						if(fps < minFpsThreshold)
						{
							if(!alertIcon.gameObject.active)
								alertIcon.SetActiveRecursively(true); // Show perf. alert
						}
						else if(alertIcon.gameObject.active == true)
							alertIcon.SetActiveRecursively(false); // Hide perf. alert
					}
				}
				else
				{
					// If fps counter didn't re-enable disabled fps counter do so..
					if((textComponent != null && !textComponent.gameObject.active) || (alertIcon != null && alertIcon.gameObject.active == true))
					{
						// Brings the text back and hides the icon once alert mode is off.
						gameObject.SetActiveRecursively(true);
						
						if(alertIcon != null)
							alertIcon.SetActiveRecursively(false); // Hide perf. alert
					}
				}
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Places the box near the bottom of the screen in the ad build and near the top otherwise.
	/// </summary>
	public virtual void OFF_OnGUI()
	{
		if(Globals.IsAdVersion())
			GUI.Box(new Rect(5,Screen.height*0.875f,50,22), fps.ToString("f2"));
		else
			GUI.Box(new Rect(5, (Screen.height*0.08f) + 5, 50, 22), fps.ToString("f2"));
	}
	
}
