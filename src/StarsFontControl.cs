/*
 * Rewrites this sprite font's text every frame with Submarine's static star count.
 */
using UnityEngine;
using System;

[Serializable]
public class StarsFontControl  : MonoBehaviour
{
    exSpriteFont starsFont;

	public void Start() {
		starsFont = (exSpriteFont) GetComponent(typeof(exSpriteFont));
	}
	
	public void Update () {
		starsFont.text = "STARS: "+Submarine.stars;
	}
}
