// Stand-in for the app store's billing (not a store): a purchase is never paid. The store answers a
// second after the request with state 2 (done) only. Only a test may set paid, to have it answer 1
// (paid) first.
using System;
using UnityEngine;

public class StoreControl : MonoBehaviour {
	public static bool paid;
	Action<int> callback;

	public static void Purchase(string id, Action<int> callback) {
		MonoBehaviour.print("store: " + id);
		StoreControl store = (StoreControl)new GameObject("store").AddComponent(typeof(StoreControl));
		store.callback = callback;
		store.Invoke("Answer", 1);
	}

	void Answer() {
		if (paid) callback(1);
		callback(2);
		Destroy(gameObject);
	}
}
