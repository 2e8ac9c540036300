/*
 * Gives each test a fresh host and a temporary config folder that is deleted on disposal. It also
 * has helpers that run host commands and capture what they print.
 */
using System;
using System.IO;
using UnityEngine;

// Each test starts the example's host afresh on the title, with its own PlayerPrefs folder
public abstract class HostTest : IDisposable
{
	readonly string prefs;

	protected HostTest()
	{
		prefs = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid())).FullName;
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", prefs);
		Host.Start();
	}

	public void Dispose()
	{
		Directory.Delete(prefs, true);
	}

	protected static string Run(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The console is swapped only while the commands run and is restored in finally even if
		// one throws, so tests can search the returned text.
		Console.SetOut(output);
		try
		{
			foreach (string command in commands) Host.Run(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static string Tap(Transform target)
	{
		return Run("tap " + target.position.x + " " + target.position.y);
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
