/*
 * Spins the object about z at 100 degrees per second, pushes it left each physics step, and
 * destroys it once past the xPos marker.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	
	public float force;
	
	private GameObject xPos;
	
	public void Start(){
		xPos = GameObject.Find("xPos");
	}
	
	public void Update () {
		transform.Rotate (new Vector3 (0, 0, 1),100*Time.deltaTime);
	}
	
	public void FixedUpdate () {
		rigidbody.AddForce(Vector3.left * force);
		if(transform.position.x < xPos.transform.position.x) {
			Destroy(gameObject);
		}
	}
}
