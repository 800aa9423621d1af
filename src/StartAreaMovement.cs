using UnityEngine;

public class StartAreaMovement : MonoBehaviour {

	public float speed;
	
	public void Update() {
	
		// Stays still until either menu sets go, then scrolls at speed units per second.
		if ( MenuControlAndroid.go || MenuControl.go ){
			transform.Translate (Time.deltaTime * speed, 0, 0); 
		}
	}
	
	/// <summary>
	/// The area is removed once no camera renders it.
	/// </summary>
	public void OnBecameInvisible(){
		Destroy(gameObject);
	}

}
