// Scene 0, the main menu, played through the start as a player would.
using System;
using System.Linq;
using System.Threading;
using Start;
using UnityEngine;
using Xunit;

/// <summary>
/// Every static a test here changes is put back in Dispose, so one test's muted sound or old menu
/// does not carry into the next.
/// </summary>
public class MenuTests : IDisposable
{
	/// <summary>
	/// Read when the test class is built, before the test body runs, so Dispose can restore the
	/// address the join test overwrites.
	/// </summary>
	readonly string ipConnect = staticvar.ipConnect;

	// A main-menu button is tappable once it has slid in (2 s); a menu switch follows a 0.3 s blink.
	static readonly string[] toCharacters = { "wait 2.5", "tap Solo", "wait 2.5", "tap Survival", "wait 2.5" };
	/// <summary>
	/// Ends on the levels screen, reached by the characters screen and then its choose button.
	/// </summary>
	static readonly string[] toLevels = toCharacters.Concat(new[] { "tap choosePerso" }).ToArray();

	/// <summary>
	/// xUnit builds this class anew for each test and disposes it after, so this runs once per
	/// test.
	/// </summary>
	public void Dispose()
	{
		staticvar.hasSound = staticvar.hasMusic = staticvar.isServer = true;
		staticvar.choosenPerso = 0;
		staticvar.ipConnect = ipConnect;
		Scenes.oldMenu = false;
	}

	/// <summary>
	/// Hidden menu pieces keep their object and only stop rendering, so the renderer's flag tells
	/// whether one is on screen.
	/// </summary>
	static bool Shown(GameObject go) { return go.renderer.enabled; }

	[Fact]
	public void SoloSurvivalLoadsTheLevelWithTheChosenCharacter()
	{
		using (Play play = new Play(0))
		{
			string shown = play.Do(toCharacters.Concat(new[] { "show" }).ToArray());
			Assert.Contains("text ChooseCharacter", shown);
			Assert.True(Shown(GameObject.Find("perso1")) && GameObject.FindGameObjectsWithTag("menuarme").All(Shown));
			shown = play.Do("tap right", "wait 1.2", "tap choosePerso", "show");
			Assert.Contains("text LevelName \"Level 1: Survival\"", shown);
			Assert.Contains("[scene] loading level 1", play.Do("tap level1"));
			// One tap right from perso1 gives 1, so choosenPerso counts from 0 while the character
			// objects count from 1.
			Assert.Equal(1, staticvar.choosenPerso);
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	[Fact]
	public void OldMenuPlayCharacterLevelLoadsTheLevelAndEscapeStepsBack()
	{
		Scenes.oldMenu = true;
		using (Play play = new Play(0))
		{
			Assert.Contains("text ChooseCharacter", play.Do("tap Play", "show"));
			Assert.Contains("text Play \"Play\"", play.Do("key Escape", "show"));
			play.Do("tap Play", "tap right", "tap right", "wait 1.2");
			Assert.True(Shown(GameObject.Find("perso3")));
			Assert.Contains("[scene] loading level 1", play.Do("tap choosePerso", "tap level1"));
			// Two taps right show perso3 and give 2, by the same offset of one.
			Assert.Equal(2, staticvar.choosenPerso);
		}
	}

	[Fact]
	public void MusicOffMutesTheMenuMusicAndSoundOffSilencesBips()
	{
		using (Play play = new Play(0))
		{
			string shown = play.Do("wait 2.5", "tap Option", "wait 2.5", "tap Music", "tap Son", "show");
			Assert.Contains("button Music [music-off]", shown);
			Assert.Contains("button Son [sound-off]", shown);
			Assert.True(GameObject.Find("mainmenu").audio.mute);
			shown = play.Do("key Escape", "wait 2.5", "tap Solo", "wait 1.5", "show");
			Assert.Contains("button Survival", shown);
			Assert.DoesNotContain("bip", shown);
		}
		// soundMute mutes the music of the next scene that holds it.
		using (Play play = new Play(0))
		{
			Assert.Contains("music False", play.Output);
			Assert.True(GameObject.Find("mainmenu").audio.mute);
		}
	}

	[Fact]
	public void TogglesFollowTheirTextureAndOptionsShowTheSavedState()
	{
		staticvar.hasSound = false;
		using (Play play = new Play(0))
		{
			string shown = play.Do("wait 2.5", "tap Option", "wait 2.5", "show");
			Assert.Contains("button Son [sound-off]", shown);
			Assert.Contains("button Music [music-on]", shown);
			Assert.Contains("button Son [sound-on]", play.Do("tap Son", "show"));
			Assert.True(staticvar.hasSound);
			play.Do("tap Music", "tap Music");
			Assert.True(staticvar.hasMusic);
			Assert.False(GameObject.Find("mainmenu").audio.mute);
			shown = play.Do("key Escape", "wait 2.5", "tap Option", "wait 2.5", "show");
			Assert.Contains("button Son [sound-on]", shown);
			Assert.Contains("button Music [music-on]", shown);
		}
	}

	[Fact]
	public void CreateHostsTheLanLevel()
	{
		using (Play play = new Play(0))
		{
			string shown = play.Do("wait 2.5", "tap Multi", "wait 2.5", "show");
			Assert.Contains("text Create \"Create\"", shown);
			// Cleared first, so only the Create tap can make the next check pass.
			staticvar.isServer = false;
			Assert.Contains("[scene] loading level 2", play.Do("tap Create"));
			Assert.True(staticvar.isServer);
		}
	}

	[Fact]
	public void JoinFillsTheAddressFromDiscoveryOrTypingAndGoJoins()
	{
		using (Play play = new Play(0))
		{
			// A host announces itself on loopback as landiscovery does; the join screen hears it.
			AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			Func<string> joinHearingAHost = () =>
			{
				Assert.Contains("textfield \"\"", play.Do("wait 2.5", "tap Multi", "wait 2.5", "tap Join", "show"));
				AndroidJavaObject host = new AndroidJavaObject("ServerUdp", activity, 24000, 1);
				string shown = "";
				try
				{
					// Up to 100 frames 20 ms apart, about 2 s, for the host's announce to arrive
					// over UDP.
					for (int i = 0; i < 100 && !shown.Contains("found server"); i++) { Thread.Sleep(20); shown = play.Do("frames 1", "show"); }
				}
				finally { host.Call("stop"); }
				return shown;
			};
			Assert.Contains("textfield \"127.0.0.1\"", joinHearingAHost());
			// Leaving the join screen stops the listener; coming back, the address is typed.
			Assert.Contains("text Join", play.Do("key Escape", "show"));
			Assert.Contains("textfield \"127.0.0.1\"", play.Do("tap Join", "type 127.0.0.1", "show"));
			Assert.Contains("[scene] loading level 2", play.Do("tap Go"));
			Assert.False(staticvar.isServer);
			Assert.Equal("127.0.0.1", staticvar.ipConnect);
			// No host there: back to the menu, where a new Join hears the host that starts now.
			string back = "";
			// Output is added up over the frames, so the connection failure printed before scene 0
			// reloads is still there to check.
			for (int i = 0; i < 100 && !back.Contains("[scene] loading level 0"); i++) { Thread.Sleep(20); back += play.Do("frames 1"); }
			Assert.Contains("Could not connect to server: ConnectionFailed", back);
			Assert.Contains("textfield \"127.0.0.1\"", joinHearingAHost());
			// Leaves the join screen, so the second listener stops as the first one did.
			play.Do("key Escape");
		}
	}

	[Fact]
	public void HeyzapButtonsWorkOnlyOnTheMainScreen()
	{
		using (Play play = new Play(0))
		{
			string said = play.Do("wait 2.5", "tap Heyzap", "tap Leaderboard");
			Assert.Contains("Heyzap: check-in", said);
			Assert.Contains("Heyzap: leaderboards", said);
			Assert.DoesNotContain("Heyzap", play.Do("tap Solo", "wait 2.5", "tap 64 38", "tap 176 38"));
		}
	}

	[Fact]
	public void CameraLoopsItsPointsCharactersIdleAndRateOpensTheStore()
	{
		using (Play play = new Play(0))
		{
			Transform cam = Camera.main.transform;
			Vector3[] points = Enumerable.Range(1, 4).Select(i => GameObject.Find("camerapoint" + i).transform.position).ToArray();
			string visits = "";
			// Each camera point reached within 1.01 units is recorded unless it repeats the last,
			// so "12341" proves the camera went round all four and back to the first.
			for (int f = 0; f < 2500; f++)
			{
				play.Do("frames 1");
				int near = Array.FindIndex(points, p => (cam.position - p).magnitude <= 1.01f);
				if (near >= 0 && !visits.EndsWith("" + (near + 1))) visits += near + 1;
			}
			Assert.StartsWith("12341", visits);
			Animation idle = GameObject.Find("perso2").animation;
			Assert.True(idle.IsPlaying("idle"));
			Assert.Equal(0.1f, idle["idle"].speed);
			Assert.Contains("OpenURL market://details?id=", play.Do("tap Rate"));
		}
	}

	[Fact]
	public void EscapeStepsBackOneMenuAndQuitsFromTheMainScreen()
	{
		using (Play play = new Play(0))
		{
			play.Do(toLevels);
			Assert.Contains("text ChooseCharacter", play.Do("key Escape", "show"));
			Assert.Contains("button Survival", play.Do("key Escape", "wait 2.5", "show"));
			Assert.False(Shown(GameObject.Find("perso1")));
			string shown = play.Do("key Escape", "wait 2.5", "show");
			Assert.Contains("button Solo", shown);
			Assert.DoesNotContain("button Survival", shown);
			// On the main screen Escape quits instead of stepping back, and the session ends.
			Assert.Contains("Application.Quit", play.Do("key Escape"));
			Assert.True(play.session.Ended);
		}
	}

	[Fact]
	public void BestScoreShowsTheSavedScoreOfEachLevelOrNoRecord()
	{
		// Prefs are given as key=value lines. Only level 1 has a best score, so level 2 shows no
		// record.
		using (Play play = new Play(0, "survivalscorelvl1=1234\n"))
		{
			Assert.Contains("text LevelStats \"Best Score: 1234\"", play.Do(toLevels.Concat(new[] { "show" }).ToArray()));
			string shown = play.Do("tap right", "wait 1.2", "show");
			Assert.Contains("text LevelStats \"Best Score: no record\"", shown);
			Assert.Contains("button level2", shown);
			Assert.Contains("Best Score: 1234", play.Do("tap left", "wait 1.2", "show"));
		}
	}
}
