/*
 * Plays reboteSound on the attached audio source whenever a collision begins.
 */
using UnityEngine;

public class ReboteSound : MonoBehaviour {
	public AudioClip reboteSound;
	
	public void OnCollisionEnter(){
		audio.PlayOneShot(reboteSound);
	}
}
