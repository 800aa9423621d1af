// Stand-in for the banner-ad plug-in (not the plug-in itself): no ad network; enabling the ads writes
// the banner's place to the log.
using UnityEngine;

public static class AdvertisementHandler {
	public enum AdvSize { BANNER }
	public enum AdvOrientation { HORIZONTAL }
	public enum Position { BOTTOM, CENTER_HORIZONTAL }
	public enum AnimationInType { SLIDE_IN_LEFT }
	public enum AnimationOutType { FADE_OUT }
	public enum LevelOfDebug { LOW }

	static Position vertical, horizontal;

	public static void Instantiate(string publisherId, AdvSize size, AdvOrientation orientation, Position verticalPosition,
		Position horizontalPosition, bool testMode, AnimationInType animationIn, AnimationOutType animationOut, LevelOfDebug levelOfDebug) {
		vertical = verticalPosition;
		horizontal = horizontalPosition;
	}

	public static void EnableAds() {
		MonoBehaviour.print("ad banner: " + vertical + " " + horizontal);
	}
}
