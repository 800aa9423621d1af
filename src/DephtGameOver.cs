/*
 * Shows Submarine.depth in the attached sprite font every frame, rounded to whole metres with an M
 * suffix.
 */
using UnityEngine;

public class DephtGameOver : MonoBehaviour {
	
	private exSpriteFont depthFont;
	
	public void Start(){
		depthFont = GetComponent(typeof(exSpriteFont)) as exSpriteFont;
	}
	
	public void Update () {
		depthFont.text = Mathf.RoundToInt(Submarine.depth) + " M";
	}
}
