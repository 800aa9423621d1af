/*
 * Pushes the object left and down each physics step, down at a third of force, and destroys it
 * once past the xPos marker.
 */
using UnityEngine;

public class Barrel : MonoBehaviour {
	
	public float force;
	
	private GameObject xPos;
	
	public void Start(){
		xPos = GameObject.Find("xPos");
	}
	
	public void FixedUpdate () {
		rigidbody.AddForce(Vector3.left * force);
		rigidbody.AddForce(Vector3.up *-force/3); 
		if(transform.position.x < xPos.transform.position.x) {
		Destroy(gameObject);
		}
	}
}
