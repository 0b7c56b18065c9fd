// Scene 1, the solo survival level, played through the start, then the rules the
// level rests on: damage and pierce, ammo, crates, combos and their bonuses, armour, the score.
using System.Linq;
using UnityEngine;
using Xunit;

public class SoloTests
{
	/// <summary>
	/// Sets the statics the level reads before Play builds scene 1: the chosen character, sound on,
	/// and a fixed Random seed so the random draws repeat from run to run. prefs, if given, becomes
	/// the PlayerPrefs file text.
	/// </summary>
	static Play Level(int perso = 0, int seed = 7, string prefs = null)
	{
		staticvar.choosenPerso = perso;
		staticvar.hasSound = true;
		UnityEngine.Random.seed = seed;
		return new Play(1, prefs);
	}

	static playerState Player { get { return playerState.player; } }
	static float X { get { return Player.transform.position.x; } }

	/// <summary>A zombie taken from its pool and set down at x, counted by the level as a wave's would be.</summary>
	static character Zombie(string pool, float x)
	{
		// With true, an exhausted pool gives null and the next line throws, so tests that spawn
		// many zombies spread them over several pools.
		GameObject g = PoolManager.instance.GetObjectForType(pool, true);
		g.transform.position = new Vector3(x, 0, 0);
		character z = (character)g.GetComponent("character");
		z.addListening(mapmanager.instance);
		return z;
	}

	static string Tap(GameObject g)
	{
		// Aims three units above the object's origin and truncates the screen point to whole
		// pixels for the tap command.
		Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position + new Vector3(0, 3, 0));
		return "tap " + (int)p.x + " " + (int)p.y;
	}

	[Fact]
	public void TheChosenCharacterStartsWithTheBatAndTheHud()
	{
		using (Play play = Level(perso: 2))
		{
			string shown = play.Do("wait 0.5", "show");
			Assert.Equal("perso2", Player.meshchar.Find("corps").renderer.material.mainTexture.name);
			Assert.Equal("Player", Player.name);
			// The start HUD: ammo reads "--" for the bat, with the full health bar, the bat icon,
			// no kills and a zero timer.
			foreach (string s in new[] { "text nombreballe \"--\"", "button viepleine", "button typearmeicone [iconebatte]", "text nbkillzombie \"0\"", "text timerniveau \"0m00\"", "label \"fps: " })
				Assert.Contains(s, shown);
			Renderer fading = GameObject.Find("fadingplane").renderer;
			// Half a second in, the fading plane is still partly opaque; by two seconds it is
			// switched off.
			Assert.InRange(fading.material.color.a, 0.5f, 0.8f);
			play.Do("wait 1.5");
			Assert.False(fading.enabled);
		}
	}

	[Fact]
	public void ThePadMovesTheCharacterWithinTheLimitsSlowerWhileHit()
	{
		using (Play play = Level())
		{
			// Speed is about 20 units a second: one second right gives about 20, half a second
			// left brings it back to about 10, and ten more seconds stop at the left limit of -100
			// instead of reaching -190.
			play.Do("hold key-r", "wait 1");
			Assert.InRange(X, 19, 21);
			play.Do("move key-l", "wait 0.5");
			Assert.InRange(X, 9, 11);
			play.Do("wait 10");
			Assert.Equal(-100, X, 3);
			play.Do("release");
			// A zombie just past the limit hits the player, and a second of holding right then
			// covers only about 10 units, half the normal distance.
			Zombie("zombiebonesattack 1", -103);
			play.Do("wait 0.1", "hold key-r", "wait 1", "release");
			Assert.InRange(X, -91, -89);
			// A touch the system cancels ends its arrow and lets its half take a new finger.
			play.Do("hold key-r", "wait 0.5");
			Touch held = Input.touches.Single();
			Input.FeedTouch(held.fingerId, TouchPhase.Canceled, held.position);
			play.Do("frames 1");
			// x is taken one frame after the cancel and must not change over the next half second.
			float stopped = X;
			play.Do("wait 0.5");
			Assert.Equal(stopped, X, 3);
			play.Do("hold key-l", "wait 0.5", "release");
			Assert.True(X < stopped - 5);
		}
	}

	[Fact]
	public void FireShootsTheZombieAheadWithBloodAndCountsAmmoDown()
	{
		using (Play play = Level())
		{
			play.Do("wait 0.1");
			// Weapon 1 fires at once and again within 0.6 s. The first shot takes the zombie from
			// 100 to 10 and the second kills it, so ammo reads 29, then 28, and one kill is
			// counted.
			Player.switchWeapon(1);
			character z = Zombie("zombiebonesattack 1", -30);
			string shown = play.Do("hold boutonfire", "wait 0.1", "show");
			Assert.Contains("text nombreballe \"29\"", shown);
			Assert.Equal(10, z.health, 3);
			Assert.Contains("sounds son x1", shown);
			Assert.Contains(PoolManager.instance.GetPoolForType("sang1"), g => g.active);
			shown = play.Do("wait 0.5", "release", "show");
			Assert.Contains("text nombreballe \"28\"", shown);
			Assert.Contains("text nbkillzombie \"1\"", shown);
		}
	}

	[Fact]
	public void PunchSwingsTheBatAfterItsDelayAndKnocksTheZombieBack()
	{
		using (Play play = Level())
		{
			play.Do("wait 0.1");
			Player.switchWeapon(1);
			character z = Zombie("zombiebonesattack 1", -7);
			// The swing lands between 0.5 s and 0.9 s after the press: health is untouched at 0.5
			// s and halved to 50 by 0.9 s. The bat model shows in place of the default one.
			play.Do("hold boutoncac", "wait 0.5");
			Assert.Equal(100, z.health, 3);
			Assert.True(GameObject.Find("persobatte").renderer.enabled && !GameObject.Find("persom145").renderer.enabled);
			play.Do("wait 0.4");
			Assert.Equal(50, z.health, 3);
			play.Do("release", "wait 0.7");
			// Knockback pushes the zombie from -7 past -10, and the default model is back once the
			// button is released.
			Assert.True(z.transform.position.x < -10);
			Assert.True(GameObject.Find("persom145").renderer.enabled);
		}
	}

	[Fact]
	public void ATappedCrateGivesItsWeapon()
	{
		using (Play play = Level(seed: 3))
		{
			// With seed 3, two crates are down by 5.5 s, and their caisseFall components are
			// already disabled.
			play.Do("wait 5.5");
			caisseFall[] crates = Object.FindObjectsOfType(typeof(caisseFall)).Cast<caisseFall>().ToArray();
			Assert.Equal(2, crates.Length);
			Assert.All(crates, c => Assert.False(c.enabled));
			int type = crates[0].getType();
			// Tapping a crate switches to the weapon whose id is the crate's type, with that
			// weapon's base ammo, and removes the crate.
			string shown = play.Do(Tap(crates[0].gameObject), "show");
			Assert.Equal(type, Player.weapon.getWeaponId());
			Assert.Contains("text nombreballe \"" + Player.weapon.getBaseMunition() + "\"", shown);
			Assert.Single(Object.FindObjectsOfType(typeof(caisseFall)));
		}
	}

	/// <summary>
	/// GetPoolForType also lists idle objects, so only the active ones count as in play.
	/// </summary>
	static GameObject[] Active(string pool) { return PoolManager.instance.GetPoolForType(pool).Where(g => g.active).ToArray(); }

	static void KillAll()
	{
		// Every character except the player gets far more damage than any health set in these
		// tests.
		foreach (character z in Object.FindObjectsOfType(typeof(character)).Where(z => z != Player)) z.doDamage(100000);
	}

	static void GodMode(Play play)
	{
		// The short wait lets the level start before Player is read; the huge health keeps the
		// player alive through long waits.
		play.Do("wait 0.1");
		Player.maxhealth = Player.health = 1000000;
	}

	[Fact]
	public void WavesChaseAttackDieAndGrowStrongerUntilTheBoss()
	{
		using (Play play = Level())
		{
			GodMode(play);
			// After GodMode's 0.1 s, the first wave is out by 5.3 s, 60 to 110 units away on
			// either side. By 17.3 s its farthest member has closed in by more than 30, and the
			// player has been hurt.
			play.Do("wait 5.2");
			GameObject[] wave = Active("zombiebonesattack 1").Concat(Active("zombiebonesattack 2")).ToArray();
			Assert.NotEmpty(wave);
			Assert.All(wave, g => Assert.InRange(Mathf.Abs(g.transform.position.x), 60, 110));
			float far = wave.Max(g => Mathf.Abs(g.transform.position.x));
			play.Do("wait 12");
			Assert.True(wave.Max(g => Mathf.Abs(g.transform.position.x)) < far - 30);
			Assert.True(Player.health < 1000000);
			character dead = wave[0].GetComponent<character>();
			// A zombie killed at 17.3 s is out of play 3.1 s later.
			dead.doDamage(1000);
			play.Do("wait 3.1");
			Assert.False(dead.gameObject.active);
			play.Do("wait 15");
			// By 35.4 s the first pool object has 200 max health while the second still has 100.
			Assert.Equal(new[] { 200f, 100f }, PoolManager.instance.GetPoolForType("zombiebonesattack 1").Take(2).Select(g => g.GetComponent<character>().maxhealth));
			play.Do("wait 15");
			// Fast zombies are out by 50.4 s with no boss yet; the boss comes by 175.4 s.
			Assert.NotEmpty(Active("zombiefast"));
			Assert.Empty(Active("zombieboss"));
			play.Do("wait 125");
			Assert.Single(Active("zombieboss"));
			Assert.DoesNotContain("Exception", play.Output);
		}
	}

	[Fact]
	public void KillsWithinFiveSecondsMakeACombo()
	{
		using (Play play = Level())
		{
			GodMode(play);
			// Weapon 6 kills both zombies within one second, a streak of 2. The combo text shows,
			// two kills are too few for the bonus button, and the text is gone five seconds later.
			Player.switchWeapon(6);
			Zombie("zombiebonesattack 1", -15);
			Zombie("zombiebonesattack 2", -25);
			string shown = play.Do("hold boutonfire", "wait 1", "release", "show");
			Assert.Contains("text nbkillzombie \"2\"", shown);
			Assert.Contains("text textcombo \"2x combo!\"", shown);
			Assert.DoesNotContain("button boutonbonus", shown);
			Assert.DoesNotContain("textcombo", play.Do("wait 5", "show"));
		}
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndItsMenuGoesBackToTheMenu()
	{
		using (Play play = Level())
		{
			// Escape at 1 s pauses the game. The menu shows, and the timer still reads 0m01 after
			// 2.5 s because timeScale is 0.
			string shown = play.Do("wait 1", "key Escape", "wait 2.5", "show");
			Assert.Contains("button boutonresume", shown);
			Assert.Contains("button boutonmenu", shown);
			Assert.Contains("text timerniveau \"0m01\"", shown);
			Assert.Equal(0, Time.timeScale);
			Assert.True(GameObject.Find("planepause").renderer.enabled);
			shown = play.Do("tap boutonresume", "wait 1.5", "show");
			Assert.DoesNotContain("boutonresume", shown);
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("text timerniveau \"0m02\"", play.Do("wait 1", "show"));
			// Fire held when Back pauses is let go; its half takes new touches after the resume.
			Player.switchWeapon(1);
			play.Do("hold boutonfire", "wait 0.1", "key Escape", "wait 2.5", "tap boutonresume", "wait 1.5");
			// Ammo read after the resume must not change over the next second, which shows the
			// held fire was let go by the pause.
			string ammo = GameObject.Find("nombreballe").guiText.text;
			play.Do("wait 1");
			Assert.Equal(ammo, GameObject.Find("nombreballe").guiText.text);
			// The pause menu's menu button loads scene 0 and leaves timeScale back at 1.
			Assert.Contains("[scene] loading level 0", play.Do("tap boutonpause", "wait 2.5", "tap boutonmenu", "wait 1.5"));
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void DeathShowsTheResultsSavesTheBestAndOffersSubmitReplayAndMenu()
	{
		using (Play play = Level())
		{
			// With normal health the player dies inside 30 s, and the results screen is up. The
			// empty prefs file makes this score the best, hence newhighscore.
			string shown = play.Do("wait 30", "show");
			string time = GameObject.Find("texttime").guiText.text, score = GameObject.Find("textscore").guiText.text;
			Assert.Matches("^0:[12][0-9]$", time);
			Assert.Contains("text textkill", shown);
			Assert.Contains("text textcombokill", shown);
			Assert.Contains("text textbestscore \"" + score + "\"", shown);
			Assert.Contains("button newhighscore", shown);
			Assert.Null(GameObject.Find("Player"));
			Assert.Contains("survivalscorelvl1=" + score, play.Prefs);
			// The time is stored escaped, so its colon is encoded in the prefs file.
			Assert.Contains("survivalscorelvltime1=" + System.Uri.EscapeDataString(time), play.Prefs);
			Assert.Contains("Heyzap: score " + score + " (" + score + " points) submitted for fiG", play.Do("tap boutonsubmit", "wait 2.5"));
			Assert.Contains("[scene] loading level 1", play.Do("tap boutonreplay", "wait 2.5"));
			play.Do("wait 40");
			Assert.Contains("[scene] loading level 0", play.Do("tap boutonmenu", "wait 2.5"));
			// After replay and menu, the survival character screen reads the best score back from
			// PlayerPrefs.
			shown = play.Do("wait 2.5", "tap Solo", "wait 2.5", "tap Survival", "wait 2.5", "tap choosePerso", "show");
			Assert.Contains("text LevelStats \"Best Score: " + PlayerPrefs.GetInt("survivalscorelvl1") + "\"", shown);
		}
	}

	[Fact]
	public void ScenePiecesRun()
	{
		using (Play play = Level())
		{
			string shown = play.Do("wait 0.1", "show");
			Assert.Contains("texture cadrehaut 800x58", shown);
			Assert.Contains("button aidepad [aidepad-clignote]", shown);
			// The pad help blinks first and is steady after 1.2 s.
			Assert.Contains("button aidepad [aidepad]", play.Do("wait 1.2", "show"));
			Assert.Equal(0.95f, GameObject.Find("nbkillzombie").transform.position.y, 3);
			Assert.Equal(new Vector2(0.5f, 0), GameObject.Find("sol").GetComponent<MeshFilter>().mesh.uv[1]);
			Camera cam = Camera.main;
			Assert.Equal(TransparencySortMode.Orthographic, cam.transparencySortMode);
			Assert.Equal(-70, cam.transform.localPosition.z, 3);
			Assert.Equal(50, cam.fieldOfView);
			Assert.Null(GameObject.Find("camerasettings"));
			// The fps label must read about 50 after one more second, and the level title has
			// faded and is switched off two seconds later.
			Assert.Matches("label \"fps: (49|50|51)\"", play.Do("wait 1", "show"));
			Renderer title = GameObject.Find("titreniveau").renderer;
			Assert.InRange(title.material.color.a, 0.1f, 0.4f);
			play.Do("wait 2");
			Assert.False(title.enabled);

			Player.switchWeapon(1);
			character z = Zombie("zombiebonesattack 1", -20);
			// One tap with weapon 1 fires one shot. sang1 and sang3 blood appear, and a second
			// later sang1 is back in its pool while sang2 shows.
			play.Do("tap boutonfire");
			GameObject bleed = PoolManager.instance.GetPoolForType("sang1").Single(g => g.active);
			Assert.Contains(PoolManager.instance.GetPoolForType("sang3"), g => g.active);
			play.Do("wait 1");
			Assert.False(bleed.active);
			Assert.Contains(PoolManager.instance.GetPoolForType("sang2"), g => g.active);
			play.Do("tap boutonfire");
			// The second shot kills the zombie. particleBlood plays at height 8, and the eye it
			// throws moves over a unit in a second and is destroyed within four more seconds.
			Assert.True(z.dead && particleBlood.instance.isPlaying);
			Assert.Equal(8, particleBlood.instance.transform.position.y, 3);
			GameObject eye = GameObject.Find("oeil(Clone)");
			Vector3 from = eye.transform.position;
			play.Do("wait 1");
			Assert.True((eye.transform.position - from).magnitude > 1);
			play.Do("wait 4");
			Assert.Null(GameObject.Find("oeil(Clone)"));
		}
	}

	// ---- Rules the level rests on ----

	[Fact]
	public void AShotHitsTheNearestAheadWithinRangeUpToItsPierceAndDoubledByTheDamageBonus()
	{
		using (Play play = Level())
		{
			GodMode(play);
			Player.switchWeapon(4);
			// Six frozen zombies with 1000 health each, five on the left and one behind at x 10.
			// Weapon 4 takes 50 from the three nearest on the left only, leaving -44, -60 and the
			// one behind untouched.
			character[] z = new[] { -10f, -20f, -30f, -44f, 10f, -60f }.Select(x => Zombie("zombiebonesattack 1", x)).ToArray();
			foreach (character c in z) { c.maxhealth = c.health = 1000; c.speed = 0; }
			play.Do("tap boutonfire");
			Assert.Equal(new[] { 950f, 950f, 950f, 1000f, 1000f, 1000f }, z.Select(c => c.health));
			Player.switchWeapon(1);
			Player.bonusDamageAdd();
			// Weapon 1 fires twice, 10 s apart, under the damage bonus. The nearest zombie drops
			// from 950 to 680: a doubled 180, then a plain 90 once the bonus has run out. The
			// single hit leaves the second zombie at 950.
			play.Do("tap boutonfire", "wait 10", "tap boutonfire");
			Assert.Equal(new[] { 680f, 950f }, z.Take(2).Select(c => c.health));
			Player.switchWeapon(7);
			play.Do("wait 1", "tap boutonfire");
			// Weapon 7 takes 100 from each of the two nearest zombies and leaves the third at 950.
			Assert.Equal(new[] { 580f, 850f, 950f }, z.Take(3).Select(c => c.health));
		}
	}

	[Fact]
	public void AmmoCountsDownToTheBatAndTheSameWeaponRefills()
	{
		using (Play play = Level())
		{
			play.Do("wait 0.1");
			Player.switchWeapon(2);
			Player.weapon.currMunition = 3;
			// Three rounds minus one tap leave 2; tapping a crate of the same weapon then gives
			// 92.
			Assert.Contains("text nombreballe \"2\"", play.Do("tap boutonfire", "show"));
			Transform crate = (Transform)Object.Instantiate(mapmanager.instance.prefabcaisse[1], new Vector3(20, 0, 0), Quaternion.identity);
			Assert.Contains("text nombreballe \"92\"", play.Do(Tap(crate.gameObject), "show"));
			Player.weapon.currMunition = 2;
			// Firing the last 2 rounds drops the player to the bat, id 3, shown as "--" with the
			// bat icon and model.
			string shown = play.Do("hold boutonfire", "wait 0.5", "release", "show");
			Assert.Contains("text nombreballe \"--\"", shown);
			Assert.Contains("button typearmeicone [iconebatte]", shown);
			Assert.Equal(3, Player.weapon.getWeaponId());
			Assert.True(GameObject.Find("persobatte").renderer.enabled && !GameObject.Find("persoak47").renderer.enabled);
		}
	}

	[Fact]
	public void DualWeaponsAlternateHands()
	{
		using (Play play = Level())
		{
			play.Do("wait 0.1");
			Player.switchWeapon(8);
			Assert.True(GameObject.Find("persodualuzi1").renderer.enabled && GameObject.Find("persodualuzi2").renderer.enabled);
			System.Collections.Generic.HashSet<string> flash = new System.Collections.Generic.HashSet<string>(), shell = new System.Collections.Generic.HashSet<string>();
			// Over 20 frames of held fire, both uzis carry the flash and both shell positions are
			// used, so shots switch hands.
			play.Do("hold boutonfire");
			for (int i = 0; i < 20; i++)
			{
				play.Do("frames 1");
				flash.Add(Player.flash.transform.parent.name);
				shell.Add(Player.particleBulletShellLeft.transform.parent.name);
			}
			Assert.Equal(new[] { "persodualuzi1", "persodualuzi2" }, flash.OrderBy(n => n));
			Assert.Equal(new[] { "bulletparticleleftpos", "bulletparticleleftpos2" }, shell.OrderBy(n => n));
		}
	}

	/// <summary>
	/// Kill takes the first of these pools that still has an idle object, so long runs don't
	/// exhaust one pool.
	/// </summary>
	static readonly string[] pools = { "zombiebonesattack 1", "zombiebonesattack 2", "zombiefast", "zombiebonesfast", "zombiejump", "zombiebaby" };

	/// <summary>Kills n zombies, one every `every` seconds, and gives their points.</summary>
	static int Kill(Play play, int n, float every = 0.25f)
	{
		int points = 0;
		for (int i = 0; i < n; i++)
		{
			character z = Zombie(pools.First(p => PoolManager.instance.GetPoolForType(p).Any(g => !g.active)), -30);
			// A zombie's points are its maxhealth, read before it dies.
			points += (int)z.maxhealth;
			z.doDamage(100000);
			// The default 0.25 s between kills keeps a run inside the five-second combo window.
			play.Do("wait " + every);
		}
		return points;
	}

	[Fact]
	public void CombosOf20_45_70GiveNapalmArmourAndTheGatling()
	{
		using (Play play = Level())
		{
			GodMode(play);
			// The target starts at 1000 health, as the burn sums below assume.
			character target = Zombie("zombiebonesattack 2", -20);
			((zombie)target).setStats(0, 0, 1000, 1);
			Kill(play, 19);
			// 19 kills give no bonus button; the 20th does, and tapping it drops napalm.
			Assert.DoesNotContain("boutonbonus", play.Do("show"));
			Kill(play, 1);
			Assert.Contains("button boutonbonus", play.Do("show"));
			play.Do("tap boutonbonus", "wait 0.5");
			Assert.NotNull(GameObject.Find("napalm(Clone)"));
			play.Do("wait 3");
			GameObject fire = GameObject.Find("feunapalm(Clone)");
			// The napalm fire flips its x scale every 0.12 s and burns 70 health a second.
			float flip = fire.transform.localScale.x;
			play.Do("wait 0.12");
			Assert.Equal(-flip, fire.transform.localScale.x);
			float burnt = 1000 - target.health;
			Assert.True(burnt % 70 == 0 && burnt > 0);
			play.Do("wait 1");
			Assert.Equal(burnt + 70, 1000 - target.health);
			// 25 more kills make 45. That bonus is armour: the health bar turns blue and the
			// napalm fire is gone.
			Kill(play, 24);
			Assert.DoesNotContain("boutonbonus", play.Do("show"));
			Kill(play, 1);
			play.Do("tap boutonbonus");
			Assert.Equal(Color.blue, GameObject.Find("viepleine").guiTexture.color);
			Assert.True(fire == null);
			Kill(play, 25);
			// 25 more kills make 70, and that bonus is the gatling, id 10, with 320 rounds.
			Assert.Contains("text nombreballe \"320\"", play.Do("tap boutonbonus", "show"));
			Assert.Equal(10, Player.weapon.getWeaponId());
			Player.maxhealth = 100;
			Player.health = 10;
			// Armour takes a hit that would kill from 10 health: the player lives at 90 of 100,
			// and the bar loses its blue. The next fatal hit kills.
			Player.doDamage(20);
			Assert.False(Player.dead);
			Assert.Equal(90, Player.health);
			Assert.NotEqual(Color.blue, GameObject.Find("viepleine").guiTexture.color);
			Player.doDamage(100);
			Assert.True(Player.dead);
		}
	}

	[Fact]
	public void ScoreIsTimeAndPointsWithEachStreaksAddonAndOnlyAHigherOneIsSaved()
	{
		// The saved best score starts at 100000, above anything this run reaches.
		using (Play play = Level(prefs: "survivalscorelvl1=100000"))
		{
			GodMode(play);
			play.Do("wait 55");
			// Twelve kills 0.1 s apart make one streak; the 5.5 s wait closes it before three more
			// kills start another.
			int first = Kill(play, 12, 0.1f);
			play.Do("wait 5.5");
			int second = Kill(play, 3, 0.1f);
			// Asking for the score does not bank the open streak: asked twice, it is the same.
			Assert.Equal(mapmanager.instance.getScore(), mapmanager.instance.getScore());
			Player.maxhealth = 100;
			Player.health = 1;
			Player.doDamage(10);
			string shown = play.Do("wait 10", "show");
			string[] time = GameObject.Find("texttime").guiText.text.Split(':');
			// Score is minutes times 6000 plus seconds times 100 plus all points, with the 12-kill
			// streak adding twice its points and the 3-kill streak once. At 1:05 with 1200 and 300
			// points that is 6000 + 500 + 1500 + 2400 + 300 = 10700.
			int score = int.Parse(time[0]) * 6000 + int.Parse(time[1]) * 100 + first + second + first * 2 + second;
			Assert.Contains("text textscore \"" + score + "\"", shown);
			Assert.Contains("text textkill \"15\"", shown);
			Assert.Contains("text textcombokill \"12\"", shown);
			// The score is below the saved 100000, so the best-score text stays empty, no
			// new-highscore badge shows and the prefs keep 100000.
			Assert.Contains("text textbestscore \"\"", shown);
			Assert.DoesNotContain("newhighscore", shown);
			Assert.Contains("survivalscorelvl1=100000", play.Prefs);
		}
	}

	[Fact]
	public void CratesFallEvery20sWithBonusOnesEveryThirdTimeAndRarerWeaponsLater()
	{
		using (Play play = Level())
		{
			GodMode(play);
			for (int cycle = 0; cycle < 6; cycle++)
			{
				// Waits until level time cycle*20+6, just after each drop at 6, 26, 46 s and so
				// on.
				play.Do("wait " + (cycle * 20 + 6 - Time.time));
				caisseFall[] crates = Object.FindObjectsOfType(typeof(caisseFall)).Cast<caisseFall>().ToArray();
				// Each drop has two crates, and every third drop (cycles 2 and 5) has four, two of
				// them bonus crates; only cycle 5 brings a weapon crate above type 5.
				Assert.Equal(cycle % 3 == 2 ? 4 : 2, crates.Length);
				Assert.Equal(cycle % 3 == 2 ? 2 : 0, crates.Count(c => c.isBonus));
				Assert.Equal(cycle == 5, crates.Any(c => !c.isBonus && c.getType() > 5));
				// Taps pick the front crate where two overlap, so each tap is checked against the one it took.
				KillAll();
				// Weapon crates are tapped first. A tapped crate is destroyed, so it is found as
				// the one entry now equal to null.
				System.Collections.Generic.List<caisseFall> left = crates.OrderBy(c => c.isBonus).ToList();
				while (left.Count > 0)
				{
					// Health is set 100 below max before each tap: a bonus crate of type 1 adds
					// 50, and other crates leave health unchanged.
					float health = Player.health = Player.maxhealth - 100;
					play.Do(Tap(left[0].gameObject));
					caisseFall got = left.Single(c => c == null);
					left.Remove(got);
					Assert.Equal(got.isBonus && got.getType() == 1 ? health + 50 : health, Player.health);
					if (!got.isBonus) Assert.Equal(got.getType(), Player.weapon.getWeaponId());
				}
			}
		}
	}

	[Fact]
	public void ZombiesClimbLeapSprintAndBabiesPickAnotherTarget()
	{
		using (Play play = Level())
		{
			GodMode(play);
			character climber = Zombie("zombiebonesattack 1", 95), jumper = Zombie("zombiejump", -45);
			character baby = Zombie("zombiebaby", -30), other = Zombie("zombiebonesattack 2", -33);
			float climbed = 0, leapt = 0;
			bool climbing = false;
			// Over 250 frames, the climber at x 95 climbs with its character script off and spawn
			// behaviour on, reaching y 12. It then walks under x 77 on the ground, while the
			// jumper peaks above 10 and lands.
			for (int i = 0; i < 250; i++)
			{
				play.Do("frames 1");
				climbing |= climber.GetComponent<zombiespawnbehaviour>().enabled && !climber.enabled;
				climbed = Mathf.Max(climbed, climber.transform.position.y);
				leapt = Mathf.Max(leapt, jumper.transform.position.y);
			}
			Assert.True(climbing, "climbing");
			Assert.Equal(12, climbed);
			Assert.True(leapt > 10, "leapt " + leapt);
			Assert.True(climber.enabled && climber.transform.position.x < 77);
			Assert.Equal(0, climber.transform.position.y, 3);
			Assert.Equal(0, jumper.transform.position.y, 3);
			play.Do("wait 5.5");
			// The baby targets the zombie at -33 first, then the player once that zombie dies.
			Assert.Same(other.gameObject, ((zombiebaby)baby).target);
			other.doDamage(100000);
			Assert.Same(Player.gameObject, ((zombiebaby)baby).target);

			KillAll();
			// A baby knocked back within reach does not bite until the knock is over.
			character knocked = Zombie("zombiebaby", X - 20);
			play.Do("frames 2");
			// Moved within biting reach two frames after spawning, then knocked back: no damage
			// over the next half second.
			knocked.transform.position = new Vector3(X - 4, 0, 0);
			float health = Player.health;
			knocked.knockback();
			play.Do("wait 0.5");
			Assert.Equal(health, Player.health);
			knocked.doDamage(100000);
			zombieboss boss = (zombieboss)Zombie("zombieboss", X - 58);
			play.Do("frames 2");
			// The boss starts at speed 12 and is at 6 after the player has moved right for a
			// second; within 200 frames it leaps above y 5.
			Assert.Equal(12, boss.speed);
			play.Do("wait 2.5", "hold key-r", "wait 1", "release");
			Assert.Equal(6, boss.speed);
			float top = 0;
			for (int i = 0; i < 200 && top <= 5; i++) { play.Do("frames 1"); top = Mathf.Max(top, boss.transform.position.y); }
			Assert.True(top > 5);
			// A boss that dies mid-leap comes back from its pool on the ground, walking.
			boss.doDamage(100000);
			play.Do("wait 3.1");
			// 3.1 s after dying, the boss is the object its pool hands out again, and it stays on
			// the ground for 50 frames.
			Assert.Same(boss, Zombie("zombieboss", X - 100));
			for (int i = 0; i < 50; i++) { play.Do("frames 1"); Assert.Equal(0, boss.transform.position.y, 3); }
		}
	}

	[Fact]
	public void ZombiesBiteAtTheAttackSpeedTheirSpawnerGives()
	{
		using (Play play = Level())
		{
			GodMode(play);
			zombie bones = (zombie)Zombie("zombiebonesattack 1", X - 3);
			bones.setStats(10, 4, 1000, 1);
			zombiejump jumper = (zombiejump)Zombie("zombiejump", X + 3);
			jumper.setStats(10, 8, 1000, 1);
			zombieboss boss = (zombieboss)Zombie("zombieboss", X - 3);
			boss.setStats(10, 6, 1000, 1);
			// Each setStats call gives 10 as the first stat; nine bites of 10 account for the 90
			// below.
			float health = Player.health;
			play.Do("wait 2.5");
			// Each bites at once, then once a second: three bites each.
			Assert.Equal(90, health - Player.health, 3);
		}
	}
}
