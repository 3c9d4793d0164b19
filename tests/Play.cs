/*
 * Runs the example through typed text commands and returns everything it printed to the console.
 * Run clears saved prefs, time, pause and sound volume, then starts the example as a Linux player
 * before passing its commands to More. More and Run both go through Capture, which collects the
 * output. Object, Get and Text find scene objects by name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example anew and types commands into it, as a user would.</summary>
static class Play
{
	public static string Run(params string[] commands)
	{
		PlayerPrefs.DeleteAll();
		Time.time = 0;
		Time.timeScale = 1;
		AudioListener.pause = false;
		NGUITools.soundVolume = 1;
		return Capture(() => {
			Example.Run("platform LinuxPlayer");
			Example.Start();
		}) + More(commands);
	}

	/// <summary>Goes on typing into the running example.</summary>
	public static string More(params string[] commands)
	{
		return Capture(() => {
			foreach (string command in commands) Example.Run(command);
		});
	}

	public static string Capture(Action typing)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			typing();
		} finally {
			// Restoring the old writer in finally keeps later output on the real console even when
			// a command throws.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static GameObject Object(string name)
	{
		// First throws when no scene object has this name, so a missing object fails the test.
		return Host.sceneObjects.First(g => g.name == name);
	}

	public static T Get<T>(string name)
	{
		return Object(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Get<UILabel>(name).text;
	}
}
