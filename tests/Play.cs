using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts a test from a fresh engine and game state with this game's scenes registered, and plays
/// the player's part through the example host's commands. Standard output is kept in Output.
/// </summary>
public static class Play
{
	public static StringWriter Output;

	public static void Load(string scene, params string[] settings)
	{
		Engine.Reset();
		GameConstants.isFirstRun = true;
		GameConstants.gunIndex = GameConstants.bulletShot = 0;
		TargetManager.isObjectiveCompleted = false;
		AppPaused.IsShown = false;
		MoPubAndroid.IsGdprApplicable = false;
		Output = new StringWriter();
		Console.SetOut(Output);
		Scenes.Register();
		Do(settings);
		if (scene != null) Engine.LoadScene(scene);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	public static GameObject Find(string name) { return SceneKit.Find(name); }

	public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	public static bool Printed(string text) { return Output.ToString().Contains(text); }
}
