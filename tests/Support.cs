using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset world, fresh game statics and empty saved preferences, and fails
/// if any script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameObject globals;
	StringWriter output;
	TextWriter console;

	protected GameTest()
	{
		Restart();
		PlayerPrefs.DeleteAll();
	}

	public virtual void Dispose()
	{
		if (console != null) Console.SetOut(console);
		Assert.Empty(Engine.Errors);
	}

	static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object>();

	/// <summary>Empties the world and puts every static of the game back as it was at load.</summary>
	protected static void Restart()
	{
		Engine.Reset();
		if (initialStatics.Count == 0)
			foreach (Type type in typeof(Globals).Assembly.GetTypes())
				if (!type.IsGenericTypeDefinition)
				{
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = f.GetValue(null);
				}
		foreach (KeyValuePair<FieldInfo, object> kv in initialStatics) kv.Key.SetValue(null, kv.Value);
	}

	/// <summary>The first scene's Globals in place, awake and started: play begins behind the licence check.</summary>
	protected GameObject StartGlobals()
	{
		globals = FirstScene.Build();
		Engine.Step();
		return globals;
	}

	/// <summary>Globals in place, then the given scene loaded as the job starts in it.</summary>
	protected void StartAt(string scene, Action builder)
	{
		StartGlobals();
		Engine.RegisterScene(scene, builder);
		Application.LoadLevel(scene);
		Engine.Step(2);
	}

	protected StringWriter CaptureOutput()
	{
		console = Console.Out;
		output = new StringWriter();
		Console.SetOut(output);
		return output;
	}

	protected static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	protected static TextMesh Text(string name, GameObject parent) { return Obj(name, parent).AddComponent<TextMesh>(); }

	protected static Renderer WithRenderer(GameObject go, string material = "Blank")
	{
		Renderer r = go.AddComponent<Renderer>();
		r.sharedMaterial = new Material { name = material };
		return r;
	}

	protected static Camera MainCamera()
	{
		GameObject go = Obj("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, 17.8f, -50f);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = 17.8f;
		return cam;
	}

	/// <summary>A pin as the boards hold it: its look from face children (two per type) or from "face/PlaneBack".</summary>
	protected static GameObject Pin(string name, GameObject parent, tPinType type, bool withFaces = false)
	{
		GameObject pin = Obj(name, parent);
		pin.AddComponent<SphereCollider>();
		Transform[] faces = new Transform[12];
		if (withFaces)
		{
			Obj("PlaneBack", pin);
			for (int i = 0; i < 12; i++) faces[i] = Obj("Face" + i, pin).transform;
		}
		else WithRenderer(Obj("PlaneBack", Obj("face", pin)));
		ObjPin objPin = pin.AddComponent<ObjPin>();
		objPin.faces = faces;
		objPin.pinType = type;
		objPin.onHitMessage = new ObjMessage[0];
		objPin.colors = new[] { Color.white, Color.white, Color.black, Color.white, Color.white, Color.white };
		return pin;
	}

	/// <summary>A clickable object: a collider and a Button3D.</summary>
	protected static Button3D Clickable(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<Collider>().size = new Vector3(2f, 2f, 1f);
		return go.AddComponent<Button3D>();
	}

	/// <summary>A clickable object with the given script.</summary>
	protected static T Button<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		return Clickable(name, parent, x, y).gameObject.AddComponent<T>();
	}

	protected static void MouseAt(GameObject go)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(go.transform.position);
		Engine.SetMouse(s.x, s.y);
	}

	/// <summary>Presses and releases "Fire1" over the object, as seen by the main camera.</summary>
	protected static void Click(GameObject go)
	{
		MouseAt(go);
		Press();
		Release();
	}

	protected static void Press() { Engine.SetButton("Fire1", true); Engine.Step(); }
	protected static void Release() { Engine.SetButton("Fire1", false); Engine.Step(); }

	protected static void Tap(KeyCode key)
	{
		Engine.SetKey(key, true);
		Engine.Step();
		Engine.SetKey(key, false);
		Engine.Step();
	}
}

/// <summary>Records the messages a test listens for.</summary>
public class MessageProbe : MonoBehaviour
{
	public System.Collections.Generic.List<string> received = new System.Collections.Generic.List<string>();
	void OnPirataConfirmado() { received.Add("OnPirataConfirmado"); }
	void OnClick() { received.Add("OnClick"); }
	void OnShow_FrameFinish() { received.Add("OnShow_FrameFinish"); }
	void OnClose_FrameFinish() { received.Add("OnClose_FrameFinish"); }
}
