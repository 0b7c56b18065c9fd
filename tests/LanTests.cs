// Scene 2, the LAN level, each played by processes of the start on loopback (port
// 25000), then the rules its play rests on, with this process hosting and one process joining.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Start;
using UnityEngine;
using Xunit;

/// <summary>A process of the start fed on its standard input; its output is read as it comes.</summary>
sealed class Peer : IDisposable
{
	readonly Process process;
	readonly StringBuilder output = new StringBuilder();
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "lan-" + Guid.NewGuid().ToString("N") + ".txt");
	int read, shows;

	public Peer(string args)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "player.dll");
		process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --prefs \"" + prefs + "\" " + args)
		{ RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false });
		DataReceivedEventHandler keep = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
		process.OutputDataReceived += keep;
		process.ErrorDataReceived += keep;
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
	}

	public string Output { get { lock (output) return output.ToString(); } }
	public string Prefs { get { return File.Exists(prefs) ? File.ReadAllText(prefs) : ""; } }

	public Peer Do(params string[] commands)
	{
		foreach (string c in commands) process.StandardInput.WriteLine(c);
		process.StandardInput.Flush();
		shows += commands.Count(c => c == "show");
		return this;
	}

	/// <summary>Waits for text past what was read; gives what came up to it. `tick` runs while waiting (the host's frames when it is this process).</summary>
	public string Until(string text, double seconds = 12, Action tick = null)
	{
		Stopwatch w = Stopwatch.StartNew();
		while (true)
		{
			string o = Output;
			int i = o.IndexOf(text, read, StringComparison.Ordinal);
			if (i >= 0) { string part = o.Substring(read, i + text.Length - read); read = i + text.Length; return part; }
			if (w.Elapsed.TotalSeconds > seconds) throw new Xunit.Sdk.XunitException("no \"" + text + "\" (" + (process.HasExited ? "exit " + process.ExitCode : "running") + ") in:\n" + o.Substring(read));
			if (tick != null) tick(); else Thread.Sleep(20);
		}
	}

	/// <summary>Runs the commands, then gives what they printed, then what is shown and seen.</summary>
	public string Screen(params string[] commands)
	{
		// A screen asked for earlier and not printed yet (Shows asks again while it waits) is left behind.
		Stopwatch w = Stopwatch.StartNew();
		while (Regex.Matches(Output, @"^\[show\]", RegexOptions.Multiline).Count < shows && w.Elapsed.TotalSeconds < 20) Thread.Sleep(20);
		read = Math.Max(read, Output.LastIndexOf("[show]", StringComparison.Ordinal) + 1);
		Do(commands).Do("show", "look", "show");
		return Fresh(Until("[show]", 20)) + Until("[show]");
	}

	/// <summary>Drops what is left of the last screen printed before this part.</summary>
	public static string Fresh(string part)
	{
		return string.Join("\n", part.Split('\n').Skip(1).SkipWhile(l => l.StartsWith("  ")));
	}

	/// <summary>Waits until the screen shows text.</summary>
	public string Shows(string text, double seconds = 10)
	{
		return Until(text, seconds, () => { Do("show"); Thread.Sleep(200); });
	}

	public void Dispose()
	{
		try { process.StandardInput.Close(); if (!process.WaitForExit(4000)) process.Kill(true); process.WaitForExit(); }
		catch (Exception) { }
		process.Dispose();
		File.Delete(prefs);
	}
}

public class LanTests
{
	const string Start = "Game is going to start...";

	static string Seen(string look, string name) { return Regex.Match(look, @"sees (" + name + @")\(Clone\)").Groups[1].Value; }
	static float X(string look, int which)
	{
		MatchCollection m = Regex.Matches(look, @"sees perso0\(Clone\) at (-?[\d.]+)");
		return float.Parse(m[which].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>A process hosting the LAN level, listening.</summary>
	static Peer Host(string args)
	{
		Peer host = new Peer("--scene 2 " + args).Do("frames 1");
		host.Until("creating udpserver");
		return host;
	}

	[Fact]
	public void CreateAnnouncesJoinConnectsBothStartTogetherLeavingDisconnects()
	{
		using (Peer host = new Peer("--scene 0"))
		{
			host.Do("wait 2.5", "tap Multi", "wait 2.5", "tap Create", "frames 1");
			host.Until("creating udpserver");
			using (Peer join = new Peer("--scene 0"))
			{
				join.Do("wait 2.5", "tap Multi", "wait 2.5", "tap Join");
				// The join screen hears the host's announce and fills the address in.
				join.Until("textfield \"127.0.0.1\"", 8, () => { join.Do("wait 0.1", "show"); Thread.Sleep(100); });
				join.Do("tap Go", "frames 1");
				join.Until("clientisReady");
				host.Until("game can start 1");
				host.Shows(Start);
				join.Shows(Start);
				string hosting = host.Screen("wait 5.5"), joined = join.Screen();
				foreach (string shown in new[] { hosting, joined })
				{
					Assert.DoesNotContain(Start, shown);
					Assert.Matches("text timerniveau \"0m0[0-2]\"", shown);
					Assert.Matches("label \"Ping :[0-9]+\"", shown);
				}
			}
			host.Until("Clean up after player 1");
		}
		// A join with no host returns to the menu; so does Escape before the start.
		using (Peer join = new Peer("--join 127.0.0.1").Do("frames 1"))
			Assert.Contains("Could not connect to server: ConnectionFailed", join.Until("[scene] loading level 0"));
		using (Peer host = new Peer("--scene 2"))
			Assert.Contains("creating udpserver", host.Do("wait 1", "key Escape").Until("[scene] loading level 0"));
	}

	[Fact]
	public void BothMoveFireAndSeeEachOtherTheServersCratesAndZombies()
	{
		using (Peer host = Host("--seed 1"), join = new Peer("--join 127.0.0.1").Do("frames 1"))
		{
			join.Until("clientisReady");
			string seen = join.Screen("wait 6");
			Assert.Equal(2, Regex.Matches(seen, @"sees perso0\(Clone\)").Count);
			string crate = Seen(seen, @"caisse\d");
			Assert.NotEqual("", crate);
			Assert.Contains("sees " + crate, host.Screen());
			// The client takes the crate: its weapon reaches the host; it goes right and fires.
			join.Do("wait 1", "tap " + crate);
			host.Until("switchweapon False");
			string shown = join.Screen("hold key-r", "wait 0.5", "release", "hold boutonfire", "wait 0.5", "release");
			Assert.DoesNotContain("text nombreballe \"--\"", shown);
			Assert.InRange(X(shown, 0), 8, 12);
			string hosting = host.Screen("wait 0.3");
			Assert.InRange(X(hosting, 1), 8, 12);
			Assert.Contains("sounds son", hosting);
			Assert.DoesNotContain("sees " + crate, hosting);
			// Ten seconds in, the server's zombies walk in on both screens.
			foreach (Peer p in new[] { host, join })
				p.Until("sees zombie", 12, () => { p.Do("wait 0.5", "look"); Thread.Sleep(400); });
		}
	}

	/// <summary>This process hosts the LAN level (its frames keep to real time); a process of the start joins it.</summary>
	sealed class Game : IDisposable
	{
		public readonly Play host;
		public readonly Peer join;
		public Game()
		{
			staticvar.isServer = true;
			UnityEngine.Random.seed = 3;
			host = new Play(2);
			host.Do("frames 1");
			join = new Peer("--join 127.0.0.1").Do("frames 1");
			join.Until("clientisReady", 12, Tick);
			join.Until("switchweapon False", 12, Tick);
		}
		public void Tick() { host.Do("frames 1"); }
		public mapmanagerNetwork Map { get { return mapmanagerNetwork.instance; } }
		public playerStateNetwork Remote { get { return playerStateNetwork.playerList.Last(p => p != null && !p.networkView.isMine); } }
		public string Joined(params string[] commands)
		{
			join.Do(commands).Do("show", "look", "show");
			return Peer.Fresh(join.Until("[show]", 20, Tick)) + join.Until("[show]", 12, Tick);
		}
		/// <summary>Where a thing of the world is on screen; both cameras see alike while the players have not moved (this host's frames stop between commands: things must stand still).</summary>
		public static string Tap(GameObject g)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(g.collider.bounds.center);
			return "tap " + (int)p.x + " " + (int)p.y;
		}
		public void Dispose()
		{
			join.Dispose();
			host.session.Begin(0);
			host.Dispose();
		}
	}

	[Fact]
	public void WhenEveryPlayerIsDeadBothShowTheServersTotalsAndSaveTheBest()
	{
		// A host player left from an earlier level stays in the list, alive: it does not count.
		staticvar.isServer = true;
		using (Play earlier = new Play(2)) { earlier.Do("frames 1"); earlier.session.Begin(0); }
		using (Game game = new Game())
		{
			game.host.Do("wait 5.5");
			game.Map.timer.setTimer(100);
			game.host.Do("wait 1.5");
			zombienetwork z = UnityEngine.Object.FindObjectsOfType(typeof(zombienetwork)).Cast<zombienetwork>().First();
			z.doDamage(100000);
			// As a zombie's bite does on the server: the host dies first, the game goes on.
			playerStateNetwork.player.doDamage(1000);
			Assert.Contains("sees perso0(Clone) at 0.0,0.0 [perso0mort]", game.Joined("wait 1.5"));
			Assert.DoesNotContain("textkill", game.host.Do("show"));
			game.Remote.doDamage(1000);
			game.host.Do("wait 1.5");
			int score = game.Map.getScore();
			Assert.True(score >= (int)z.maxhealth + 100);
			// The results slide in; the client, alone once its level is gone, plays on as told.
			string hosting = game.host.Do("wait 7", "show");
			string joined = game.join.Until("text textscore \"" + score + "\"", 15, () => { game.join.Do("frames 10", "show"); Thread.Sleep(200); });
			foreach (string shown in new[] { hosting, joined })
				Assert.Contains("text textkill \"1\"", shown);
			Assert.Contains("text textscore \"" + score + "\"", hosting);
			Assert.Contains("survivalscorelvl2=" + score, game.host.Prefs);
			Assert.Contains("survivalscorelvl2=" + score, game.join.Prefs);
		}
	}

	[Fact]
	public void PauseShowsResumeAndMenuWithoutStoppingTime()
	{
		using (Peer host = Host(""), join = new Peer("--join 127.0.0.1").Do("frames 1"))
		{
			join.Until("clientisReady");
			string paused = host.Screen("wait 6", "key Escape", "wait 2.5");
			Assert.Contains("hit pause", paused);
			Assert.Contains("button boutonresume", paused);
			Assert.Contains("button boutonmenu", paused);
			string resumed = host.Screen("tap boutonresume", "wait 1");
			Assert.DoesNotContain("boutonresume", resumed);
			Assert.NotEqual(Regex.Match(paused, "timerniveau \"[^\"]*").Value, Regex.Match(resumed, "timerniveau \"[^\"]*").Value);
			Assert.Contains("button boutonmenu", host.Screen("tap boutonpause", "wait 2.5"));
			host.Do("tap boutonmenu");
			Assert.Contains("[scene] loading level 0", host.Until("button Multi", 8, () => { host.Do("wait 0.5", "show"); Thread.Sleep(100); }));
		}
	}

	[Fact]
	public void ACrateGoesOnlyToTheFirstAsker()
	{
		using (Game game = new Game())
		{
			game.host.Do("wait 9.5"); // the crates have landed
			caisseFallNetwork[] crates = UnityEngine.Object.FindObjectsOfType(typeof(caisseFallNetwork)).Cast<caisseFallNetwork>().ToArray();
			// The host asks before the client's request, already sent, is read; then the other way round.
			game.join.Do(Game.Tap(crates[0].gameObject), "show").Until("[show]");
			Thread.Sleep(500);
			crates[0].askForCaisse();
			game.host.Do("wait 1");
			Assert.Equal(crates[0].getType(), playerStateNetwork.player.weapon.getWeaponId());
			game.join.Do(Game.Tap(crates[1].gameObject), "show").Until("[show]");
			Thread.Sleep(500);
			game.host.Do("frames 1");
			crates[1].askForCaisse();
			game.host.Do("wait 1");
			Assert.Equal(crates[0].getType(), playerStateNetwork.player.weapon.getWeaponId());
			Assert.Equal(crates[1].getType(), game.Remote.weapon.getWeaponId());
			Assert.DoesNotContain("text nombreballe \"--\"", game.Joined());
			Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(caisseFallNetwork)));
		}
	}

	[Fact]
	public void AKillIsCreditedToItsKillerWithItsComboAndBonus()
	{
		using (Game game = new Game())
		{
			game.host.Do("wait 9.5"); // the crates have landed
			caisseFallNetwork crate = (caisseFallNetwork)UnityEngine.Object.FindObjectOfType(typeof(caisseFallNetwork));
			game.join.Do(Game.Tap(crate.gameObject));
			game.Map.timer.setTimer(100);
			game.host.Do("wait 1.5");
			// A zombie set down before the client, who fires: the kill is the client's.
			zombienetwork z = UnityEngine.Object.FindObjectsOfType(typeof(zombienetwork)).Cast<zombienetwork>().First(x => !x.dead);
			z.transform.position = new Vector3(-8, 0, 0);
			game.join.Do("wait 0.3", "hold boutonfire");
			for (int i = 0; i < 400 && !z.dead; i++) game.Tick();
			string joined = game.Joined("release");
			Assert.True(z.dead);
			Assert.Contains("text nbkillzombie \"1\"", joined);
			Assert.Contains("text nbkillzombie \"0\"", game.host.Do("show"));
			// The host's twenty kills within five seconds of each other give it the napalm, seen by both.
			for (int kills = 0; kills < 20; )
			{
				zombienetwork next = UnityEngine.Object.FindObjectsOfType(typeof(zombienetwork)).Cast<zombienetwork>().FirstOrDefault(x => !x.dead);
				if (next == null) { game.Map.timer.setTimer(100); game.host.Do("wait 0.3"); continue; }
				next.doDamage(100000);
				kills++;
				game.host.Do("wait 0.1");
			}
			string hosting = game.host.Do("show");
			Assert.Contains("text nbkillzombie \"20\"", hosting);
			Assert.Contains("text textcombo \"20x combo!\"", hosting);
			Assert.Equal(20, game.Map.getKillCombo()); // the end screen's best combo
			Assert.Contains("button boutonbonus", hosting);
			game.host.Do("tap boutonbonus");
			joined = game.Joined("wait 0.3");
			Assert.Contains("sees napalm(Clone)", joined);
			Assert.Contains("text nbkillzombie \"1\"", joined);
			Assert.DoesNotContain("boutonbonus", joined);
		}
	}

	static float[] ZombiesSeen(string look)
	{
		look = look.Substring(look.LastIndexOf("[look]", StringComparison.Ordinal));
		return Regex.Matches(look, @"sees zombie[^(]*\(Clone\) at (-?[\d.]+)").Cast<Match>()
			.Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}

	[Fact]
	public void BetweenTheServersStatesTheClientMovesItsZombiesOnTheWayTheyWalk()
	{
		using (Game game = new Game())
		{
			game.host.Do("wait 5.5");
			game.Map.timer.setTimer(100);
			game.host.Do("wait 4");
			zombienetwork[] walking = UnityEngine.Object.FindObjectsOfType(typeof(zombienetwork)).Cast<zombienetwork>().Where(z => z.enabled && !z.dead).ToArray();
			Assert.NotEmpty(walking);
			for (int i = 0; i < walking.Length; i++) walking[i].transform.position = new Vector3(-30 - 3 * i, 0, 0);
			game.host.Do("frames 10");
			// The host's frames stop: no state comes, and the client's copies walk on to the right.
			float[] before = ZombiesSeen(game.join.Do("wait 0.5", "look", "show").Until("[show]"));
			float[] after = ZombiesSeen(game.join.Do("wait 1", "look", "show").Until("[show]"));
			Assert.NotEmpty(before);
			Assert.True(after.Average() > before.Average() + 2, before.Average() + " then " + after.Average());
		}
	}
}
