/*
 * Alternates the scrolling backgrounds and top colliders between the starting scene and a cave
 * scene at depth steps. Update spawns a cave entrance copy when Submarine.depth enters the window
 * above nextDepth. Once that copy's x drops below 0.1, Update starts Changes. Changes raises
 * nextDepth, speeds up each ShiftTexture damping, and swaps textures and colliders according to
 * restart. Flipping restart at the end makes later changes alternate between cave and original.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
	
	public GameObject background1;
	public GameObject background2;
	public GameObject background3;
	
	public Texture imageBackground1;
	public Texture imageBackground2;
	public Texture imageBackground3;
	
	/// <summary>
	/// Captured in Start so that every second change can put the starting textures back.
	/// </summary>
	private Texture imageBackground1original1;
	private Texture imageBackground2original2;
	private Texture imageBackground3original3;
	
	private bool entranceSpawned;
	private bool clonado;
	private bool restart;
	/// <summary>
	/// Depth in metres of the next cave entrance; Changes adds amountDepth each time, so entrances
	/// fall due at 50, 100, 150 and so on.
	/// </summary>
	private int nextDepth = 50;
	private int amountDepth = 50;
	
	public GameObject colliderUp;
	public GameObject colliderUpCave;
	
	public GameObject caveEntrance;
	private GameObject clone;
	
	public void Start () {
		colliderUpCave.active = false;
		
		imageBackground1original1 = background1.renderer.material.mainTexture;
		imageBackground2original2 = background2.renderer.material.mainTexture;
		imageBackground3original3 = background3.renderer.material.mainTexture;
		
	}
	
	
	public void Update () {
	
		// The one metre window plus entranceSpawned creates exactly one cave entrance for each step.
		if ( Submarine.depth > nextDepth && Submarine.depth < (nextDepth+1)  && !entranceSpawned ){
			entranceSpawned = true;
			clone = (GameObject)Instantiate(caveEntrance, caveEntrance.transform.position, caveEntrance.transform.rotation);
			clonado = true;
		}
		
		if(clonado){
			// Starts Changes once the spawned entrance's x is below 0.1; clearing clonado keeps it
			// from starting again on later frames.
			if ( clone.transform.position.x < 0.1f){
				StartCoroutine(Changes());
				clonado = false;
			}
		}
	}
	
	public IEnumerator Changes ( ) {
		nextDepth += amountDepth;
		
		ShiftTexture speed1 = (ShiftTexture)background1.GetComponent(typeof(ShiftTexture));
		// Damping is multiplied on every change in either direction, so after three changes it is
		// 1.5 cubed, about 3.4 times its start value.
		speed1.damping = speed1.damping * 1.5f;
		ShiftTexture speed2 = (ShiftTexture)background2.GetComponent(typeof(ShiftTexture));
		speed2.damping = speed2.damping * 1.5f;
		ShiftTexture speed3 = (ShiftTexture)background3.GetComponent(typeof(ShiftTexture));
		speed3.damping = speed3.damping * 1.5f;
		
		if(!restart){
			background1.renderer.material.mainTexture = imageBackground1;
			background2.renderer.material.mainTexture = imageBackground2;
			background3.renderer.material.mainTexture = imageBackground3;
			
			colliderUp.active = false;
			colliderUpCave.active = true;
		}else{
			background1.renderer.material.mainTexture = imageBackground1original1;
			background2.renderer.material.mainTexture = imageBackground2original2;
			background3.renderer.material.mainTexture = imageBackground3original3;
			
			colliderUp.active = true;
			colliderUpCave.active = false;
		}
		
		// entranceSpawned stays set for 2 more seconds before the next entrance can appear.
		yield return new WaitForSeconds (2);
		
		entranceSpawned = false;
		restart = !restart;
	}	
}
