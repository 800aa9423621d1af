/*
 * Plays each feature of the game through the host's text commands (touch, hold, release, tilt,
 * wait, show) and checks the objects, saved prefs, sprites and log lines they leave. Every test
 * begins with Fresh, so no saved pref or static flag from an earlier test leaks in, and most then
 * call Launch to get past the loading level. Run tests mostly use StartRun, which holds the
 * spawner, so only the obstacles a test places with Spawn appear, at known positions. Parallel
 * runs are off for the assembly because the tests share static state.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Each part of the game, played through the host as a player plays it.</summary>
public class Gameplay {
	[Fact]
	public void LoadingSetsUpTheBannerAndLoadsTheGame() {
		Fresh();
		Collector.visible = true;
		// Collector.visible is set true beforehand, so the check after Start shows that loading
		// hides it; Start's own output must also name the banner placement.
		Assert.Contains("ad banner: BOTTOM CENTER_HORIZONTAL", Program.Start(false));
		Assert.False(Collector.visible);
		// Loading lasts about 3 seconds: at 2.9 the level is still 0, and 0.2 more (3.1 in all,
		// the wait Launch uses) logs level 1.
		Run("wait 2.9");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("level 1 loaded", Run("wait 0.2"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MainMenuShowsTheWaitTheStarsAndSpanishLabels() {
		Fresh();
		// LANG is set after Fresh, which puts it back to English, so the menu labels come out in
		// Spanish.
		Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
		Launch();
		string screen = Run("show");
		// A fresh wallet holds five stars, so no refill is pending and the timer reads zero.
		Assert.Contains("Timer (400, -280) \"00:00 min\"", screen);
		Assert.Contains("Collector (300, 280) \"5\"", screen);
		Assert.Contains("playLabel (0, 0) \"JUGAR\"", screen);
	}

	[Fact]
	public void PlayCostsAStarAndStartsTheRunAfterTheStarSlides() {
		Fresh();
		// This saved depth of 42 must reappear as the in-run best.
		PlayerPrefs.SetInt("recordD", 42);
		Launch();
		Assert.Contains("sound: touch", Run("touch play"));
		// Five fresh stars less the one that play costs leaves 4.
		Assert.Equal(4, PlayerPrefs.GetInt("collector"));
		// The star slides up before the run begins: after 1 second it has risen and the menu is
		// still up, and by 2.1 seconds the menu is gone and the run's objects are active.
		float y = Obj("StarPlay").transform.position.y;
		Run("wait 1");
		Assert.True(Obj("StarPlay").transform.position.y > y);
		Assert.True(Obj("MainMenuScreen").active);
		Run("wait 1.1");
		Assert.False(Obj("MainMenuScreen").active);
		foreach (string name in new[] { "Depth", "Stars", "RecordDepth", "pause", "Spawner", "StartArea", "submarine1(Clone)" })
			Assert.True(Obj(name).active, name);
		Assert.Equal("BEST: 42 M", Text("RecordDepth"));
	}

	[Fact]
	public void PlayWithoutAStarOnlySoundsNoStars() {
		Fresh();
		// With an empty wallet, play gives only the noStars sound; even after the 2.1 seconds a
		// paid start takes, the menu stays and no submarine is cloned.
		Wallet(0);
		Launch();
		Assert.Contains("sound: noStars", Run("touch play", "wait 2.1"));
		Assert.True(Obj("MainMenuScreen").active);
		Assert.DoesNotContain(Engine.level, g => g.name == "submarine1(Clone)");
	}

	[Fact]
	public void HoldDivesReleaseRisesAndTiltSteersWithinBounds() {
		Fresh();
		Launch();
		GameObject sub = StartRun();
		GameObject propulsor = Obj("propulsor");
		// One second of holding sinks the submarine below -20 while the propulsor emits and plays
		// at full volume.
		Run("hold", "wait 1");
		Assert.True(sub.transform.position.y < -20);
		Assert.True(propulsor.particleEmitter.emit);
		Assert.Equal(1, propulsor.audio.volume);
		// After 19.5 seconds released and tilted left, the submarine must be above 250 with x
		// between -10 and -9, and the log must hold both the rebote and the sonar sound.
		string log = Run("release", "tilt -1", "wait 19.5");
		Assert.False(propulsor.particleEmitter.emit);
		Assert.Equal(0, propulsor.audio.volume);
		Assert.True(sub.transform.position.y > 250);
		Assert.InRange(sub.transform.position.x, -10, -9);
		Assert.Contains("sound: rebote", log);
		Assert.Contains("sound: sonar", log);
		// The label rounds depth to whole metres, for example 12.6 shows as DEPTH: 13 M.
		Assert.Equal("DEPTH: " + Mathf.RoundToInt(Submarine.depth) + " M", Text("Depth"));
	}

	[Fact]
	public void ObstaclesComeFasterMoveLeftGoPastXPosAndVolcanoesErupt() {
		Fresh();
		Launch();
		Run("touch play", "wait 2.1");
		SpawnerScript spawner = (SpawnerScript)Obj("Spawner").GetComponent(typeof(SpawnerScript));
		// Only 2.1 seconds into the run the rate must already be below 4.
		Assert.True(spawner.spawnRate < 4);
		// The spawner is held from here, so only the two placed obstacles move.
		spawner.enabled = false;
		// Both start at x 600, with the mine lower at y -200.
		GameObject mine = Spawn(0, new Vector3(600, -200, 0)), volcano = Spawn(9, new Vector3(600, 0, 0));
		ParticleEmitter lava = ((Volcan)volcano.GetComponent(typeof(Volcan))).lava.particleEmitter;
		// After 1 second the mine has moved left and the lava is still off; within 7 more seconds
		// the volcano erupts with the lava sound.
		Run("wait 1");
		Assert.True(mine.transform.position.x < 600);
		Assert.False(lava.emit);
		Assert.Contains("sound: lava", Run("wait 7"));
		Assert.True(lava.emit);
		// After 15 seconds in all, both have been removed from the level.
		Run("wait 7");
		Assert.DoesNotContain(mine, Engine.level);
		Assert.DoesNotContain(volcano, Engine.level);
	}

	[Fact]
	public void StarsCountBombsClearObstaclesAndObstaclesExplode() {
		Fresh();
		Launch();
		GameObject sub = StartRun();
		// A star placed on the submarine is picked up within 0.1 seconds, with its sound and a
		// count of 1.
		Spawn(3, sub.transform.position);
		Assert.Contains("sound: star", Run("wait 0.1"));
		Assert.Equal("STARS: 1", Text("Stars"));
		// Play cost one of the fresh five, leaving 4, so the expected 5 means one star went back
		// into the wallet when the count passed 99.
		Submarine.stars = 99;
		Spawn(3, sub.transform.position);
		Run("wait 0.1");
		Assert.Equal(5, PlayerPrefs.GetInt("collector"));
		// A bomb taken at the submarine must remove this mine far off at x 300 and leave an
		// explosion clone.
		GameObject far = Spawn(0, new Vector3(300, -200, 0));
		Spawn(4, sub.transform.position);
		Run("wait 0.1");
		Assert.DoesNotContain(far, Engine.level);
		Assert.Contains(Engine.level, g => g.name == "explosion(Clone)");
		// A mine on the submarine then wrecks it: the wreck sprite shows and its collider is gone.
		Spawn(0, sub.transform.position);
		Assert.Contains("sound: explosion", Run("wait 0.1"));
		Assert.Equal("wreck", Sprite("submarine1(Clone)"));
		Assert.Null(sub.collider);
	}

	[Fact]
	public void GameOverComesAfterTheBlastAndKeepsOnlyHigherRecords() {
		Fresh();
		PlayerPrefs.SetInt("recordS", 1000);
		Launch();
		StartRun();
		// Holding alone, with no obstacle placed, brings the explosion within 4 seconds.
		Assert.Contains("sound: explosion", Run("hold", "wait 4"));
		// The game-over screen comes late: still hidden at once, shown 8.1 seconds on, with time
		// stopped at 0.
		Assert.False(Obj("GameOverScreen").active);
		Run("wait 8.1");
		Assert.True(Obj("GameOverScreen").active);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Mathf.RoundToInt(Submarine.depth) + " M", Text("DepthGameOver"));
		// The label rounds but the record keeps the truncated depth, so 37.6 m shows 38 M and
		// saves 37; the stars record of 1000 stays, as the run scored fewer.
		Assert.Equal((int)Submarine.depth, PlayerPrefs.GetInt("recordD"));
		Assert.Equal(1000, PlayerPrefs.GetInt("recordS"));
		// Touching menu reloads level 1 and sets time running again.
		Assert.Contains("level 1 loaded", Run("touch menu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CavesSwitchBackgroundsCollidersAndSpeedAtEachFiftyMetres() {
		Fresh();
		Launch();
		StartRun();
		ShiftTexture scroll = (ShiftTexture)Obj("background1").GetComponent(typeof(ShiftTexture));
		// Depth is set just past 50 m to enter the first cave; the background, the colliders and
		// the scroll damping are checked 7.5 seconds later.
		Submarine.depth = 50.2f;
		Run("wait 7.5");
		Assert.Equal("cave1", Obj("background1").renderer.material.mainTexture.name);
		Assert.False(Obj("colliderUp").active);
		Assert.True(Obj("colliderUpCave").active);
		Assert.Equal(0.03f, scroll.damping, 4);
		Run("wait 2");
		// Just past 100 m the sea comes back, with the upper collider on again and damping raised
		// to 0.045.
		Submarine.depth = 100.2f;
		Run("wait 7.5");
		Assert.Equal("sea1", Obj("background1").renderer.material.mainTexture.name);
		Assert.True(Obj("colliderUp").active);
		Assert.False(Obj("colliderUpCave").active);
		Assert.Equal(0.045f, scroll.damping, 4);
	}

	[Fact]
	public void PauseFreezesTheRunUntilResumeAndExitReloads() {
		Fresh();
		Launch();
		StartRun();
		// After a pause, depth is unchanged a second later; after resume it grows again.
		Run("touch pause");
		float depth = Submarine.depth;
		Run("wait 1");
		Assert.True(Obj("PauseScreen").active);
		Assert.Equal(depth, Submarine.depth);
		Run("touch resume", "wait 1");
		Assert.False(Obj("PauseScreen").active);
		Assert.True(Submarine.depth > depth);
		// Exiting from pause reloads level 1 and puts timeScale back to 1 from the 0 that pause
		// set.
		Assert.Contains("level 1 loaded", Run("touch pause", "touch exit"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void StoreSellsTheNextRunsSubmarineOnceAndNeverChargesTwice() {
		Fresh();
		// Thirty stars buy item2 for 20, leaving 10, and item2 is saved as 1.
		Wallet(30);
		Launch();
		Run("touch store", "touch item2");
		Assert.Equal(10, PlayerPrefs.GetInt("collector"));
		Assert.Equal(1, PlayerPrefs.GetInt("item2"));
		Assert.True(Obj("MainMenuScreen").active);
		// A second buy of item2 is refused with noStars, item4 is refused too, and the wallet
		// stays at 10.
		Assert.Contains("sound: noStars", Run("touch store", "touch item2"));
		Assert.Contains("sound: noStars", Run("touch item4"));
		Assert.Equal(10, PlayerPrefs.GetInt("collector"));
		// The next run uses submarine3 in place of submarine1, and the purchase is used up, with
		// item2 back to 0.
		Run("touch backstore", "touch play", "wait 2.1");
		Assert.True(Obj("submarine3(Clone)").active);
		Assert.Equal(0, PlayerPrefs.GetInt("item2"));
	}

	[Fact]
	public void BuyAsksTheStoreAndKeepsButtonsOffUntilItAnswersUnpaid() {
		Fresh();
		Launch();
		// Choosing the 50 pack sends a store request, and a backbuy touched right away is ignored:
		// the buy screen stays until the store answers.
		Assert.Contains("store: stars50", Run("touch buy", "touch compra50"));
		Run("touch backbuy");
		Assert.True(Obj("BuyScreen").active);
		// Fresh left StoreControl.paid false, so after a second the answer is unpaid, the wallet
		// keeps its 5 and backbuy works again.
		Run("wait 1");
		Assert.Equal(5, PlayerPrefs.GetInt("collector"));
		Run("touch backbuy");
		Assert.True(Obj("MainMenuScreen").active);
		Assert.False(Obj("BuyScreen").active);
	}

	[Fact]
	public void RankShowsTheLeaderboard() {
		Fresh();
		Launch();
		Assert.Contains("leaderboard shown", Run("touch rank"));
	}

	[Fact]
	public void AndroidMenuPlaysAtOnceForFreeAndWritesNoRecords() {
		Fresh();
		Wallet(3);
		// On Android, play starts at once, with no 2.1 second wait, and leaves the wallet of 3 as
		// it is.
		Launch(true);
		Run("touch play");
		Assert.True(Obj("submarine1(Clone)").active);
		Assert.Equal(3, PlayerPrefs.GetInt("collector"));
		Run("touch pause");
		Assert.Equal(0, Time.timeScale);
		// A run held to its end shows game over but writes no depth record, so recordD keeps the 0
		// it reads after DeleteAll.
		Run("touch resume", "hold", "wait 12.1");
		Assert.True(Obj("GameOverScreen").active);
		Assert.Equal(0, PlayerPrefs.GetInt("recordD"));
		Assert.Contains("level 1 loaded", Run("touch menu"));
	}

	[Fact]
	public void ImageStretchFitsASpriteAndAPlaneToTheScreen() {
		Fresh();
		Launch();
		// The menu sprite is stretched to 1136x64, while the background plane gets x scale 113.6,
		// a tenth of 1136, and y scale 64.
		Assert.Contains("menuArt (0, 0) menu 1136x64", Run("show"));
		Vector3 scale = Obj("background1").transform.localScale;
		Assert.Equal(113.6f, scale.x, 3);
		Assert.Equal(64, scale.y, 3);
	}

	[Fact]
	public void StartAreaScrollsOffOnceARunStartsAndGoesOutOfView() {
		Fresh();
		Launch();
		GameObject area = Obj("StartArea");
		StartRun();
		// Once the run starts, the start area moves left within a second and is removed from the
		// level within 6 more.
		float x = area.transform.position.x;
		Run("wait 1");
		Assert.True(area.transform.position.x < x);
		Run("wait 6");
		Assert.DoesNotContain(area, Engine.level);
	}

	[Fact]
	public void ButtonsShowThePressAndEaseBackOnRelease() {
		Fresh();
		Launch();
		GameObject rank = Obj("rank");
		// A press shows the active sprite and shrinks the button to 0.95; half a second after the
		// lift it is back to the plain sprite at scale 1.
		Program.Finger("rank", TouchPhase.Began);
		Run("wait 0.5");
		Assert.Equal("buttonActive", Sprite("rankSprite"));
		Assert.Equal(0.95f, rank.transform.localScale.x, 3);
		Program.Finger("rank", TouchPhase.Ended);
		Run("wait 0.5");
		Assert.Equal("button", Sprite("rankSprite"));
		Assert.Equal(1, rank.transform.localScale.x, 3);
		// The same finger then taps off every button: that lift is no release of this one.
		Releases heard = (Releases)rank.AddComponent(typeof(Releases));
		// Each phase is fed as its own frame, Began then Ended, at (5, 5), so the rank button sees
		// a lift with no press of its own.
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended }) {
			Input.touches = new[] { new Touch { phase = phase, position = new Vector2(5, 5) } };
			Engine.Frame();
		}
		// The touches are cleared so that later frames see no finger.
		Input.touches = new Touch[0];
		Assert.Equal(0, heard.count);
	}

	/// <summary>
	/// Counts each OnRelease message that reaches the rank button's object.
	/// </summary>
	class Releases : MonoBehaviour {
		public int count;
		void OnRelease(OnMouseEvents button) { count++; }
	}
}
