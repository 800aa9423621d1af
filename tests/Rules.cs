/*
 * Checks the wallet arithmetic and the refill clock directly on Collector, then uses short runs to
 * check a paid store answer, the soap shield and the reset between runs.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that play rests on: the wallet, the store's answer, the shield and a new run.</summary>
public class Rules {
	[Fact]
	public void CollectorStartsWithFiveAndSpendsOnlyWhatItHolds() {
		Fresh();
		// Spending more than is held fails and takes nothing; spending exactly all five succeeds
		// and leaves zero, after which even one is refused.
		Assert.False(Collector.Spend(6));
		Assert.Equal(5, PlayerPrefs.GetInt("collector"));
		Assert.True(Collector.Spend(5));
		Assert.False(Collector.Spend(1));
		Assert.Equal(0, PlayerPrefs.GetInt("collector"));
		Collector.Add(3);
		Assert.Equal(3, PlayerPrefs.GetInt("collector"));
	}

	[Fact]
	public void CollectorGivesAStarBackEveryFiveMinutesUpToFive() {
		Fresh();
		Collector.Spend(1);
		// Spending starts a five-minute clock: 300000 ms less the few just elapsed.
		Assert.InRange(Collector.GetTimeRemain(), 299000, 300000);
		PlayerPrefs.SetInt("collector", 2);
		// Eleven minutes back with 2 stars held gives two refills, making 4, and 11 - 10 = 1
		// minute into the next refill, so 4 minutes (240000 ms) remain.
		PlayerPrefs.SetString("collectorTime", (Now() - 11 * 60000).ToString());
		Assert.InRange(Collector.GetTimeRemain(), 239000, 240000);
		Assert.Equal(4, PlayerPrefs.GetInt("collector"));
		// An hour back would give twelve refills, but the wallet stops at five and the clock reads
		// 0.
		PlayerPrefs.SetString("collectorTime", (Now() - 60 * 60000).ToString());
		Assert.Equal(0, Collector.GetTimeRemain());
		Assert.Equal(5, PlayerPrefs.GetInt("collector"));
	}

	[Fact]
	public void APaidStoreAnswerAddsThePack() {
		Fresh();
		Launch();
		StoreControl.paid = true;
		Run("touch buy", "touch compra100", "wait 1.1");
		// The 100 pack lands on the fresh 5, making 105.
		Assert.Equal(105, PlayerPrefs.GetInt("collector"));
	}

	[Fact]
	public void ShieldStopsObstaclesButNotLava() {
		Fresh();
		Launch();
		GameObject sub = StartRun();
		Spawn(5, sub.transform.position);
		Run("wait 0.1");
		Assert.True(Submarine.inmune);
		Assert.Equal(sub.transform.position.y, Obj("escudo").transform.position.y, 1);
		Spawn(0, sub.transform.position);
		Assert.DoesNotContain("sound: explosion", Run("wait 0.2"));
		GameObject volcano = Spawn(9, sub.transform.position);
		sub.transform.position = new Vector3(-50, -100, 0);
		// The shield is still on here, yet calling Lava must still bring the explosion.
		Run("wait 0.1");
		((Volcan)volcano.GetComponent(typeof(Volcan))).Lava();
		Assert.Contains("sound: explosion", Run("wait 0.1"));
	}

	[Fact]
	public void ANewRunStartsFromTheSurfaceWithNoStarsAndNoShield() {
		Fresh();
		Launch();
		StartRun();
		Submarine.stars = 7;
		Submarine.inmune = true;
		// Holding until game over ends the first run and menu leaves it; release lifts the finger
		// before the next run.
		Run("hold", "wait 12.1", "touch menu", "release");
		StartRun();
		// The stars and shield set by hand in the first run must be cleared by the new one.
		Assert.Equal("DEPTH: 0 M", Text("Depth"));
		Assert.Equal("STARS: 0", Text("Stars"));
		Assert.False(Submarine.inmune);
	}
}
