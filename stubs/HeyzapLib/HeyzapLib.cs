// Stand-in for HeyzapLib, the check-in and leaderboard service: no sign-in and no server. It prints
// what it was asked and keeps the scores submitted during this run, which showLeaderboards lists.
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapLib
{
	public static readonly List<string> scores = new List<string>();

	public static void checkin() { Debug.Log("Heyzap: check-in"); }

	public static void checkin(string message) { Debug.Log("Heyzap: check-in \"" + message + "\""); }

	public static void submitScore(string score, string displayScore, string levelIdentifier)
	{
		scores.Add(levelIdentifier + ": " + displayScore);
		Debug.Log("Heyzap: score " + score + " (" + displayScore + ") submitted for " + levelIdentifier);
	}

	public static void showLeaderboards()
	{
		Debug.Log("Heyzap: leaderboards" + (scores.Count == 0 ? " (no score yet)" : ""));
		foreach (string s in scores) Debug.Log("Heyzap:   " + s);
	}
}
