using UnityEngine;
using System;

/// <summary>
/// The player's star wallet, kept in PlayerPrefs. While it holds fewer than 5 stars, one comes back
/// free every 5 minutes of real time. Its label shows the count while visible.
/// </summary>
public class Collector : MonoBehaviour {
	
	[NonSerialized]
	public static bool visible;
	
	private const int full = 5;
	private const long refillTime = 5 * 60 * 1000;
	
	private exSpriteFont font;
	
	public void Start() {
		font = GetComponent(typeof(exSpriteFont)) as exSpriteFont;
	}
	
	public void Update() {
		font.text = visible ? Refill().ToString() : "";
	}
	
	/// <summary>
	/// Takes n stars, or takes nothing and answers false when fewer are held.
	/// </summary>
	public static bool Spend(int n) {
		int stars = Refill();
		if (stars < n) {
			return false;
		}
		PlayerPrefs.SetInt("collector", stars - n);
		return true;
	}
	
	public static void Add(int n) {
		PlayerPrefs.SetInt("collector", Refill() + n);
	}
	
	/// <summary>
	/// Milliseconds to the next free star, 0 when the wallet is full.
	/// </summary>
	public static long GetTimeRemain() {
		if (Refill() >= full) {
			return 0;
		}
		return refillTime - (Now() - long.Parse(PlayerPrefs.GetString("collectorTime")));
	}
	
	private static int Refill() {
		long now = Now();
		string time = PlayerPrefs.GetString("collectorTime");
		// A first launch has no refill time yet and starts with a full wallet.
		if (time == "") {
			PlayerPrefs.SetInt("collector", full);
			time = now.ToString();
		}
		int stars = PlayerPrefs.GetInt("collector");
		long last = long.Parse(time);
		if (stars < full) {
			long gained = Math.Min(full - stars, (now - last) / refillTime);
			stars += (int)gained;
			last += gained * refillTime;
		}
		// A full wallet keeps its clock at now, so the wait starts when a star is spent.
		if (stars >= full) {
			last = now;
		}
		PlayerPrefs.SetInt("collector", stars);
		PlayerPrefs.SetString("collectorTime", last.ToString());
		return stars;
	}
	
	private static long Now() {
		return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
	}
}
