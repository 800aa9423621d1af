/*
 * Writes Submarine.depth to the attached sprite font every frame, rounded, so 12.6 shows as DEPTH:
 * 13 M.
 */
using UnityEngine;

public class DepthFontControl : MonoBehaviour {
	
	private exSpriteFont depthFont;
	
	public void Start(){
		depthFont = GetComponent(typeof(exSpriteFont)) as exSpriteFont;
	}
	
	public void Update () {
		depthFont.text = "DEPTH: "+Mathf.RoundToInt(Submarine.depth) + " M";
	}
}
