/*
 * Turns contacts with tagged objects into messages to this object's other components and plays a
 * clip for each. Obstacle and rock contacts explode the submarine unless Submarine.inmune is set.
 * Stars, bombs and soap are destroyed when picked up.
 */
using UnityEngine;

public class OnCollision : MonoBehaviour {
	public GameObject Explosion;
	
	public AudioClip soundExplosion;
	public AudioClip soundBurbuja;
	public AudioClip soundStar;
	
	public void OnCollisionStay(Collision other) {
		if( other.gameObject.tag == "obstacle" || other.gameObject.tag == "rock"){
		
			if ( !Submarine.inmune ) {
				SendMessage("Explosion");
				audio.PlayOneShot(soundExplosion);
				Instantiate (Explosion, transform.position, Quaternion.identity);
			}
			}
		// obstacleDown contacts explode the submarine even while it is immune.
		if(other.gameObject.tag == "obstacleDown"){
			SendMessage("Explosion");
			audio.PlayOneShot(soundExplosion);
			Instantiate (Explosion, transform.position, Quaternion.identity);
		}
		
		if(other.gameObject.tag == "star") {
			SendMessage("Star");
			audio.PlayOneShot(soundStar);
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag == "bomb") {
			SendMessage("Bomb");
			audio.PlayOneShot(soundExplosion);
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag == "soap") {
			SendMessage("Soap");
			audio.PlayOneShot(soundBurbuja);
			Destroy(other.gameObject);
		}
	}
	
	/// <summary>
	/// Any particle collision explodes the submarine, whatever the value of inmune.
	/// </summary>
	public void OnParticleCollision() {
		SendMessage("Explosion");
		audio.PlayOneShot(soundExplosion);
		Instantiate (Explosion, transform.position, Quaternion.identity);
	}
	
}
