/*
 * Each frame shows Collector.GetTimeRemain() divided by 1000 as whole minutes and seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class TimeControl  : MonoBehaviour
{
    exSpriteFont scoreFont;

    private long seconds, minutes, secondsAux;

    public void Start()
    {
        scoreFont = (exSpriteFont) GetComponent(typeof(exSpriteFont));
    }
	
	public void Update ()
    {
        seconds = Collector.GetTimeRemain() / 1000;

        minutes = seconds / 60;

        secondsAux = seconds - (minutes * 60);

        // Seconds below 10 get a leading zero, so 125000 gives 125 s, 2 min and 5 s, shown as
        // 02:05 min.
        if (secondsAux < 10)
        {
            scoreFont.text = "0" + minutes.ToString() + ":0" + secondsAux.ToString() + " min"; 
        }
        else
        {
            scoreFont.text = "0" + minutes.ToString() + ":" + secondsAux.ToString() + " min"; 
        }
	}
}
