/*
 * Hides Collector, waits timeLoading seconds in a coroutine, then loads the scene at build index
 * 1.
 */
using UnityEngine;
using System.Collections;

public class LoadingControl : MonoBehaviour {

	public int timeLoading;
	
	public void Start() {
		Collector.visible = false;
		StartCoroutine(TimeLoading());
	}

	public IEnumerator TimeLoading() {
		yield return new WaitForSeconds (timeLoading);
		Application.LoadLevel(1);
	}
}
