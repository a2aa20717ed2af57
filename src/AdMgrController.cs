/*
 * Keeps one ad controller alive across scene loads and drives a shared AdMgr through static calls
 * that do nothing in the editor. Awake makes the first instance the singleton and creates its
 * AdMgr. Start, and resuming from pause, enable ads only when Globals.IsAdVersion() is true, and
 * enabling always initialises the manager with the app id first.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AdMgrController : MonoBehaviour 
{
	[NonSerialized]
	private static AdMgrController instance;
	[NonSerialized]
	private static AdMgr adMgr;
	
	[NonSerialized]
	private static string appName = "KusPow: Pirates!";
	
	[NonSerialized]
	private static string id = "YOUR_AD_APP_ID";
	
	public virtual void Awake()
	{
		// A later copy destroys its own GameObject, so the static methods keep using the first
		// instance's adMgr.
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this);
			adMgr = new AdMgr();
		}
		else
			Destroy(gameObject);
	}
	
	public virtual void Start()
	{
		Init();
	}
	
	public static void Init()
	{
		if(!Application.isEditor && Globals.IsAdVersion())
			EnableAds();
	}
	
	public static void EnableAds()
	{
		if(!Application.isEditor)
		{
			adMgr.Init(id);
			adMgr.EnableAds();
		}
	}
	
	public static void DisableAds()
	{
		if(!Application.isEditor)
		{
			adMgr.DisableAds();
		}
	}
	
	public virtual void OnApplicationPause(bool pause)	
	{
		if(!pause && Globals.IsAdVersion())
			EnableAds();
	}
}
