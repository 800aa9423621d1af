/*
 * Pushes the object left each physics step and destroys it once its x falls below the x of the
 * xPos object.
 */
using UnityEngine;

public class Mine : MonoBehaviour {
	
	public float force;
	
	private GameObject xPos;
	
	public void Start(){
		xPos = GameObject.Find("xPos");
	}
	
	public void FixedUpdate () {
		rigidbody.AddForce(Vector3.left * force);
		if(transform.position.x < xPos.transform.position.x) {
		Destroy(gameObject);
		}
	}
}
