// Drives the start in this process: a session with its own PlayerPrefs file, input commands as a
// player gives them, and what the game printed.
using System;
using System.IO;
using System.Linq;
using Start;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	public readonly Session session;

	public Play(int scene, string prefsText = null)
	{
		PlayerPrefs.file = prefs;
		if (prefsText != null) File.WriteAllText(prefs, prefsText);
		PlayerPrefs.Reload();
		session = new Session(output);
		session.Begin(scene);
	}

	public string Output { get { lock (output) return output.ToString(); } }

	/// <summary>Runs the commands and gives what they printed.</summary>
	public string Do(params string[] commands)
	{
		int from = Output.Length;
		foreach (string c in commands) session.Command(c);
		return Output.Substring(from);
	}

	public string Prefs { get { return File.Exists(prefs) ? File.ReadAllText(prefs) : ""; } }

	public static T Script<T>(string objectName) where T : class
	{
		return GameObject.Find(objectName).GetComponent<T>();
	}

	public void Dispose()
	{
		Network.Disconnect();
		if (File.Exists(prefs)) File.Delete(prefs);
	}
}
