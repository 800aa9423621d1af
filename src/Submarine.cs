/*
 * Drives the player submarine and holds game-wide state in static fields: depth, stars, gameover
 * and inmune. Holding the mouse button pushes down with forceDown and runs the propulsor, and
 * releasing it pushes up with forceUp. Explosion, Star, Bomb and Soap run when their messages
 * arrive. Explosion swaps to a wreck frame and removes physics, then Update sinks the wreck, and
 * gameover follows eight seconds later. Tilt input moves the submarine along x, held between -100
 * and -10.
 */
using UnityEngine;
using System.Collections;

public class Submarine : MonoBehaviour {
	
	public float forceUp;
	public float forceDown;
	public GameObject propulsor;
	public exAtlas atlas;
	public int indexFrame;
	
	/// <summary>
	/// Set by Explosion; it stops thrust input and makes Update sink the wreck.
	/// </summary>
	private bool explotado = false;
	public float speedDestroy;
	
	[System.NonSerialized]
	public static float depth = 0.0f;
	[System.NonSerialized]
	public static bool gameover = false;
	
	public float speedTime;
	
	[System.NonSerialized]
	public static int stars = 0;
	
	//flags
	 private bool thrusting;
	 private bool wreckExploded;
	 
	 //Powers
	 public GameObject ExplosionObstacle;
     public GameObject escudo;
     public GameObject escudoExplosion;
     [System.NonSerialized]
     public static bool inmune = false;
	
	//sounds
	public AudioClip sonarSound;
	public AudioClip soundBurbuja;
	public AudioClip explosionSound;
	
	public Transform DownYPos;
	
	public void FixedUpdate () {
		if(!explotado){
				if(Input.GetMouseButton(0)){
					rigidbody.AddForce(Vector3.up *-forceDown);
					propulsor.particleEmitter.emit=true;
					// thrusting makes the engine volume get set only when thrust starts, not on every
					// physics step.
					if(!thrusting){
						propulsor.audio.volume=1;
						thrusting=true;
					}
				}else{
					rigidbody.AddForce(Vector3.up *forceUp);
					propulsor.particleEmitter.emit=false;
					propulsor.audio.volume=0;
					thrusting=false;
				}
		}
	}
	
	public void Update(){
		if(explotado){
			transform.Translate (0,Time.deltaTime * -speedDestroy,0); 
			// wreckExploded lets the sinking wreck explode only once, when it drops below DownYPos.
			if(transform.position.y < DownYPos.position.y && !wreckExploded){
				Instantiate(ExplosionObstacle, transform.position, transform.rotation );
				
				audio.PlayOneShot (explosionSound);
				
				wreckExploded=true;
			}
		}
		// Depth keeps growing at speedTime metres per second, even after the explosion.
		depth += Time.deltaTime * speedTime;
		
		// Tilt along the device's y axis becomes x movement, negated and scaled by 20 per second.
		float inputAccel = -Input.acceleration.y*Time.deltaTime*20;
		
		// Either clamps x to -10 or adds the tilt, then either clamps to -100 or adds the tilt
		// again; for example, x -50 with a tilt step of 0.5 ends at -49.
		if (transform.position.x > -10){ 
			Vector3 position = transform.position;
			position.x = -10;
			transform.position = position;
		}else{
			transform.position = transform.position + new Vector3(inputAccel,0,0);
		}
		if (transform.position.x < -100){ 
			Vector3 position = transform.position;
			position.x = -100;
			transform.position = position;
		}else{
			transform.position = transform.position + new Vector3(inputAccel,0,0);
		}
	}
	
	public IEnumerator Explosion(){
		exSprite expSprite;
		expSprite = GetComponent(typeof(exSprite)) as exSprite;
		expSprite.SetSprite( atlas, indexFrame, false );
		
		// Without collider and rigidbody the wreck no longer collides or takes forces, and
		// explotado also stops FixedUpdate from reading input.
		Destroy(gameObject.collider);
		Destroy(gameObject.rigidbody);
		
		explotado = true;
			
			// gameover is set eight seconds after the explosion, and the engine sound is silenced
			// at that moment.
			yield return new WaitForSeconds (8);
			gameover = true;
			propulsor.audio.volume=0;
	}
	
	public void Star(){ 
		stars ++;
		
		// Every hundredth star up to 500 adds one to Collector, five at most unless stars is
		// reset.
		if ( stars == 100 || stars == 200 || stars == 300 || stars == 400 || stars == 500 ){
			Collector.Add(1);
		}
	}
	
	public void Bomb(){
		GameObject[] obstacles;
		   
		// Only objects tagged obstacle are replaced by an explosion, while rock and obstacleDown
		// objects are left alone.
		obstacles = GameObject.FindGameObjectsWithTag ("obstacle");
		foreach ( GameObject obstacle in obstacles ) {
		
		Instantiate(ExplosionObstacle, obstacle.transform.position, obstacle.transform.rotation );
		
		Destroy(obstacle);
		}
	}
	
	public IEnumerator Soap(){
		// The shield lasts 10 seconds, during which OnCollision ignores obstacle and rock
		// contacts; escudoExplosion then shows for 2 seconds.
		escudo.active = true;
			inmune = true;
	
			yield return new WaitForSeconds (10);
			
			audio.PlayOneShot (soundBurbuja);
			escudoExplosion.active = true;

			escudo.active = false;

			inmune = false;	
			
			yield return new WaitForSeconds (2);
			
			escudoExplosion.active = false;
	}
	
	public void Sonar(){ 
		audio.PlayOneShot(sonarSound); 
	}

	public void Main() {
		// A new run starts from the surface, with no stars and no shield.
		depth = 0.0f;
		stars = 0;
		inmune = false;
		// Sonar plays every 20 seconds, the first time 20 seconds after this call.
		InvokeRepeating("Sonar",20,20);
  	}
  	
  	public void scoreReported( bool success ) {
	}
}
