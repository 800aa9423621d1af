using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a player does, and reads its objects.</summary>
static class Game {
	/// <summary>A first launch: nothing saved, English, time running, no run going on.</summary>
	public static void Fresh() {
		PlayerPrefs.DeleteAll();
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Time.timeScale = 1;
		Submarine.gameover = false;
		MenuControl.go = MenuControlAndroid.go = false;
		StoreControl.paid = false;
		Input.mouseButton = false;
		Input.acceleration = Vector3.zero;
	}

	/// <summary>Starts the game and waits out the loading level.</summary>
	public static void Launch(bool android = false) {
		Program.Start(android);
		Run("wait 3.1");
	}

	public static string Run(params string[] commands) {
		return string.Concat(commands.Select(Program.Run));
	}

	/// <summary>An object of the level, active or not.</summary>
	public static GameObject Obj(string name) {
		return Engine.level.First(g => g.name == name);
	}

	public static string Text(string name) {
		return ((exSpriteFont)Obj(name).GetComponent(typeof(exSpriteFont))).text;
	}

	public static string Sprite(string name) {
		return ((exSprite)Obj(name).GetComponent(typeof(exSprite))).GetCurrentElement().name;
	}

	public static long Now() {
		return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
	}

	public static void Wallet(int stars) {
		PlayerPrefs.SetInt("collector", stars);
		PlayerPrefs.SetString("collectorTime", Now().ToString());
	}

	/// <summary>Plays from the menu with the spawner held, so that only a test's own obstacles come.</summary>
	public static GameObject StartRun() {
		((Behaviour)Obj("Spawner").GetComponent(typeof(SpawnerScript))).enabled = false;
		Run("touch play", "wait 2.1");
		return Obj("submarine1(Clone)");
	}

	/// <summary>The spawner's obstacle at index: 0 mine, 3 star, 4 bomb, 5 soap, 9 volcano.</summary>
	public static GameObject Spawn(int index, Vector3 position) {
		SpawnerScript spawner = (SpawnerScript)Obj("Spawner").GetComponent(typeof(SpawnerScript));
		return ((Transform)UnityEngine.Object.Instantiate(spawner.obstaclePrefabs[index], position, Quaternion.identity)).gameObject;
	}
}
