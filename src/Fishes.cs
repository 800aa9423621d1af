/*
 * Pushes the object left each physics step and destroys it past the xPos marker, while Update bobs
 * it vertically on a two second cycle.
 */
using UnityEngine;

public class Fishes : MonoBehaviour {
	
	public float force;
	
	private GameObject xPos;
	
	private float time;
	
	public void Start(){
		time = Time.time;
		xPos = GameObject.Find("xPos");
	}
	
	public void FixedUpdate () {
		rigidbody.AddForce(Vector3.left * force);
		if(transform.position.x < xPos.transform.position.x) {
		Destroy(gameObject);
		}
	}
	
	public void Update () {
		// Moves down 15 units per second during the first second, then up during the second; after
		// that, resetting time restarts the cycle, and that frame does not move.
		if(Time.time - time < 1){
		Vector3 position = transform.position;
		position.y = position.y - 15 * Time.deltaTime;
		transform.position = position;
		}
		else if(Time.time - time < 2){
		Vector3 position = transform.position;
		position.y = position.y + 15 * Time.deltaTime;
		transform.position = position;
		}
		else{
		time = Time.time;
		}
	}
}
