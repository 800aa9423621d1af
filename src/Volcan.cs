/*
 * Places the volcano offsetY above the xPos marker and at z -49. It then slides left at speed
 * units per second until it passes xPos and is destroyed. Main schedules Lava after a random whole
 * 4 to 7 seconds, which starts the lava emitter and sound.
 */
using UnityEngine;

public class Volcan : MonoBehaviour {
	
	public float speed;
	private GameObject xPos;
	
	public float offsetY;
	
	public GameObject lava;
	
	public AudioClip soundLava;	
	
	public void Start(){
		xPos = GameObject.Find("xPos");
		
		float volcanY = xPos.transform.position.y + offsetY;
		transform.position = new Vector3(transform.position.x, volcanY, transform.position.z);

		int volcanZ = -49;
		transform.position = new Vector3(transform.position.x, transform.position.y, volcanZ);
		
		lava.particleEmitter.emit=false;
	}
	
	public void Update () {
		transform.Translate(Time.deltaTime * -speed, 0,0);
		if(transform.position.x < xPos.transform.position.x) {
			Destroy(gameObject); 
		}
	}
	
	public void Lava(){
		lava.particleEmitter.emit=true;
		audio.PlayOneShot(soundLava);
	}

	public void Main() {
		Invoke("Lava",Random.Range(4, 8));
	}
}
