/*
 * Displays the best depth read once in Start from recordD; later saves show only after Start runs
 * again.
 */
using UnityEngine;
using System;

[Serializable]
public class RecordDepthFontControl  : MonoBehaviour
{
    private exSpriteFont depthFont;
    private int record;

    public void Start()
    {
        depthFont = (exSpriteFont) GetComponent(typeof(exSpriteFont));
        record = PlayerPrefs.GetInt("recordD");
    }

    public void Update()
    {
        depthFont.text = "BEST: "+record+" M";
    }
}
