using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that the jobs rest on.</summary>
public class Rules {
	[Fact]
	public void CollectorStartsWithFiveAndSpendsOnlyWhatItHolds() {
		Fresh();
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
		Assert.InRange(Collector.GetTimeRemain(), 299000, 300000);
		PlayerPrefs.SetInt("collector", 2);
		PlayerPrefs.SetString("collectorTime", (Now() - 11 * 60000).ToString());
		Assert.InRange(Collector.GetTimeRemain(), 239000, 240000);
		Assert.Equal(4, PlayerPrefs.GetInt("collector"));
		PlayerPrefs.SetString("collectorTime", (Now() - 60 * 60000).ToString());
		Assert.Equal(0, Collector.GetTimeRemain());
		Assert.Equal(5, PlayerPrefs.GetInt("collector"));
	}
}
