/*
 * Makes a sprite with a collider act as a button for mouse and touch, reporting presses upward as
 * OnPush, OnRelease and OnButton messages. Mouse input arrives through Unity's OnMouse callbacks.
 * Update routes touches through CheckTouch, which raycasts against the collider and calls the same
 * handlers. The static pushed flag is set by each handled press or release and cleared in
 * LateUpdate. EnableButtons and DisableButtons gate the three press handlers through activated.
 */
using UnityEngine;

// Class to handle the OnMouseXXX events
public class OnMouseEvents : MonoBehaviour {

	/*
	 * Send the following messages to parent GameObject or it will SendMessageUpwards to another class:
	 *
	 * void OnRelease( Object obj ) { }
	 * void OnPush( Object obj ) { }
	 * void OnButton( Object obj ) { }
	 */

	public string id;
	public string normalTexture;
	public string activeTexture;
	public bool scaleDown;

	[HideInInspector] public bool mouseDown;
	[HideInInspector] private exPlane sprite;
	private Transform trans;
	private float scale;
	private bool activated;
	/// <summary>
	/// Finger id of the touch whose press hit this collider, or -1 while no touch is tracked.
	/// </summary>
	private int touchID;
	[HideInInspector] public Vector2 touchPosition;
	[System.NonSerialized]
	public static bool pushed = false;

	public void Awake() {
		sprite = (exPlane)GetComponentInChildren( typeof( exPlane ) );
		trans = transform;
		SetTexture( normalTexture );
		trans.localScale = Vector3.one;
		scale = 1;
		activated = true;
		touchID = -1;
	}

	public void Update() {

		// Touch
		if ( collider != null ) {
			int l = Input.touchCount;
			for ( int i = 0; i < l; ++i ) {
				Touch touch = Input.GetTouch( i );
				bool buttonDown = touch.phase == TouchPhase.Began;
				bool buttonUp = touch.phase == TouchPhase.Ended;
				// Release of the tracked finger: CheckTouch fires OnMouseUpAsButton if the touch
				// ends over the collider, otherwise the release is reported through OnMouseUp, and
				// tracking is cleared either way.
				if ( buttonUp && touch.fingerId == touchID ) {
					if ( CheckTouch( buttonDown, buttonUp, touch.position ) ) {
						if ( buttonDown ) touchID = touch.fingerId;
						else touchID = -1;
					} else {
						OnMouseUp();
						touchID = -1;
					}
				} else if ( buttonDown && CheckTouch( buttonDown, buttonUp, touch.position ) && buttonDown ) {
					touchID = touch.fingerId;
				}
			}
		}

		// While held, OnPush is sent every frame, on top of the one OnMouseDown sent at the press.
		if ( mouseDown ) SendMessageUpwards( "OnPush", this, SendMessageOptions.DontRequireReceiver );

		if ( scaleDown ) {
			// Eases the x scale toward scale, which is 0.95 while pressed and 1 otherwise, at a
			// rate of 15 per second, and applies it to both x and y.
			float t = Mathf.Lerp( trans.localScale.x, scale, 15 * Time.deltaTime );
			trans.localScale = new Vector3( t, t, 1 );
		}
	}
	
	public bool CheckTouch( bool buttonDown, bool buttonUp, Vector2 position ) {
		
		bool touched = false;
		if ( buttonDown || buttonUp ) {
			// Rays come from the sprite's render camera when a child exPlane was found, else from
			// the main camera, and hits beyond 1100 units are ignored.
			Camera renderCam = ( sprite == null ? Camera.mainCamera : sprite.renderCamera );
			Ray ray = renderCam.ScreenPointToRay( position );
				
			RaycastHit hit;
			if ( collider.Raycast( ray , out hit , 1100 ) ) {
				touched = true;
				if ( buttonUp ) {
					touchPosition = position;
					OnMouseUpAsButton();
				}
				else OnMouseDown();
			}
			// Any touch release restores the normal texture, even when it ends off the collider.
			if ( buttonUp ) SetTexture( normalTexture );
		}
		return touched;
	}

	public void LateUpdate() {
		// Cleared after every frame's updates, so pushed only reflects presses handled during the
		// current frame.
		pushed = false;
	}

	public void OnMouseDown() {
		if ( activated ) {
			pushed = true;
			SendMessageUpwards( "OnPush", this, SendMessageOptions.DontRequireReceiver );
			SetTexture( activeTexture );
			if ( scaleDown ) scale = 0.95f;
			mouseDown = true;
		}
	}

	public void OnMouseUp() {
		if ( activated ) {
			pushed = true;
			mouseDown = false;
			SendMessageUpwards( "OnRelease", this, SendMessageOptions.DontRequireReceiver );
			SetTexture( normalTexture );
			scale = 1;
		}
	}

	public void OnMouseExit() {
	}
	
	public void OnMouseEnter() {
	}

	public void SetTexture( string texture ) {
		// Null or empty names are ignored, and only an exSprite child changes; the name is looked
		// up in that sprite's own atlas.
		if ( texture != null && texture.Length > 0 ) {
			exSprite expSprite = sprite as exSprite;
			if ( expSprite != null ) expSprite.SetSprite( expSprite.atlas, expSprite.atlas.GetIndexByName( texture ), false );
		}
	}

	public void OnMouseUpAsButton() {
		if ( activated ) {
			pushed = true;
			mouseDown = false;
			// A touch release keeps the position CheckTouch stored; only a mouse release reads the mouse.
			if ( Input.touchCount == 0 ) touchPosition = Input.mousePosition;
			SendMessageUpwards( "OnButton", this, SendMessageOptions.DontRequireReceiver );
			SetTexture( normalTexture );
			scale = 1;
		}
	}

	public void EnableButtons() { activated = true; }

	public void DisableButtons() { activated = false; }
}
