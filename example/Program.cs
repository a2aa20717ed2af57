using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the first scene, printing what the screen shows, until the
/// game quits or a few seconds of game time have passed.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.RegisterScene("Globals", () => FirstScene.Build());
		Console.WriteLine("Loading the first scene...");
		Application.LoadLevel(0);
		for (int frame = 0; frame < 250 && !Engine.QuitRequested; frame++)
			Engine.Step();
		Console.WriteLine(Engine.QuitRequested ? "The game quit." : "Stopped after 5 s of game time.");
	}
}
