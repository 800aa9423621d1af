/*
 * Sets up a bottom-centred, horizontal banner ad once, when the object starts. It passes the ad's
 * size, placement, in and out animations and debug level to AdvertisementHandler, and then turns
 * ads on.
 */
using UnityEngine;

public class AdvertisementManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		print("Unity Calling Start");

		// This runs before EnableAds below, so ads are switched on only after this configuration
		// has been handed over.
		AdvertisementHandler.Instantiate("YOUR_PUBLISHER_ID",
		                                 AdvertisementHandler.AdvSize.BANNER, 
		                                 AdvertisementHandler.AdvOrientation.HORIZONTAL,
		                                 AdvertisementHandler.Position.BOTTOM,
		                                 AdvertisementHandler.Position.CENTER_HORIZONTAL,
		                                 false,
		                                 AdvertisementHandler.AnimationInType.SLIDE_IN_LEFT,
		                                 AdvertisementHandler.AnimationOutType.FADE_OUT,
		                                 AdvertisementHandler.LevelOfDebug.LOW);
		
		AdvertisementHandler.EnableAds();
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
