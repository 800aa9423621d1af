/*
 * Stretches an image to fill the camera's view across its width, its height or both. If the object
 * has an exSprite, it sets the sprite's pixel size from the pixel-perfect camera's height and the
 * screen aspect ratio. Otherwise it scales and positions a child mesh plane against the
 * world-space corner of the view. The component runs in edit mode, and in a player it disables
 * itself after its first Update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ImageStretch : MonoBehaviour {
	public ImageStretchEnum mode;
	public bool maintainAspectRatio;
	public ImageAlignmentEnum alignment;
	public bool customScale;
	public float x;
	public float y;
	
	private exSprite sprite;
	private Transform trans;
	private MeshFilter filter;
	
	private void Awake() {
		// The sprite is looked up only here, so a null result sends every later Update down the
		// plane path.
		sprite = GetComponent(typeof(exSprite)) as exSprite;
	}
	
	private void Update() {
		if(sprite != null) {
			SpriteUpdate();
		} else {
			PlaneUpdate();
		}
		
		// In a player the layout is applied once. In the editor it is recomputed every frame.
		if(!Application.isEditor) {
			enabled = false;
		}
	}
	
	private void SpriteUpdate() {
		exPixelPerfectCamera pixelCamera = sprite.renderCamera.GetComponent(typeof(exPixelPerfectCamera)) as exPixelPerfectCamera;
		
		sprite.customSize = "None" != mode.ToString();
		switch(mode) {
		case ImageStretchEnum.FitWidth:
			// Width follows the screen aspect. For example, a camera height of 640 on a 1280x720
			// screen gives 640 * 1.777... = 1137.8, rounded up to 1138.
			sprite.width = Mathf.CeilToInt(pixelCamera.height * ((float)Screen.width/Screen.height));
			sprite.height = sprite.GetCurrentElement().trimRect.height;
			break;
		case ImageStretchEnum.FitHeight:
			sprite.width = sprite.GetCurrentElement().trimRect.width;
			sprite.height = pixelCamera.height;
			break;
		case ImageStretchEnum.FitWidthAndHeight:
			sprite.width = Mathf.CeilToInt(pixelCamera.height * ((float)Screen.width/Screen.height));
			sprite.height = pixelCamera.height;
			break;
		}
	}
	
	private void PlaneUpdate() {
		if(filter == null) {
			filter = GetComponentInChildren(typeof(MeshFilter)) as MeshFilter;
		}
		
		Vector3 scale;
		Vector3 pos;
		// The viewport point (1,1) is the top-right corner of the view. Its x and y are used as
		// half the visible width and height, and Bottom alignment mirrors the y value.
		Vector3 viewCorner = Camera.main.ViewportToWorldPoint(Vector3.one);
		// Extents are half-sizes, and the code takes extents.z as the plane's vertical size.
		Vector3 meshSize = filter.sharedMesh.bounds.extents;
		Texture texture = filter.renderer.sharedMaterial.mainTexture;
		
		scale = Vector3.one;
		if(texture != null) {
			switch(mode) {
			case ImageStretchEnum.FitWidth : {
				var v = viewCorner.x / meshSize.x;
				var h = 0f;
				if(maintainAspectRatio) {
					// The height follows the texture's aspect. For example, v = 2.5 on a 512x256
					// texture gives 2.5 * 0.5 = 1.25, rounded up to 2.
					h = Mathf.CeilToInt(v * ((float)texture.height/texture.width));
				} else {
					h = viewCorner.y / meshSize.z;
					h = Mathf.CeilToInt(h * ((float)texture.height/Screen.height));
				}
				scale = new Vector3(v, h, 1);
			} break;
			case ImageStretchEnum.FitHeight: {
				var h = viewCorner.y / meshSize.z;
				var w = 0f;
				if(maintainAspectRatio) {
					w = Mathf.CeilToInt(h * ((float)texture.width/texture.height));
				} else {
					w = viewCorner.x / meshSize.x;
					w = Mathf.CeilToInt(w * ((float)texture.width/Screen.width));
				}
				scale = new Vector3(w, h, 1);
			} break;
			case ImageStretchEnum.FitWidthAndHeight : {
				if(maintainAspectRatio) {
					var v = 0f;
					var h = 0f;
					// The code fits the longer side of the view and derives the other side from
					// the texture's aspect.
					if(viewCorner.x > viewCorner.y) {
						v = viewCorner.x / meshSize.x;
						h = Mathf.CeilToInt(v * ((float)texture.height/texture.width));
					} else {
						h = viewCorner.y / meshSize.z;
						v = Mathf.CeilToInt(h * ((float)texture.width/texture.height));
					}
					scale = new Vector3(v, h, 1);
				} else {
					scale = new Vector3(viewCorner.x/meshSize.x, viewCorner.y/meshSize.z, 1);
				}
			} break;
			}
		}
		
		if(trans == null) {
            trans = transform;
		}
		pos = trans.position;
		// x is always recentred to 0, and only y depends on the alignment.
		pos.x = 0;
		
		if(customScale) {
			scale.x = scale.x * x;
			scale.y = scale.y * y;
		}
		
		switch(alignment) {
		case ImageAlignmentEnum.Top:
			// This places the plane's top edge at the top of the view: the corner's y minus the
			// plane's scaled half-height.
			pos.y = viewCorner.y - scale.y * meshSize.z;
			break;
		case ImageAlignmentEnum.Bottom:
			pos.y = -viewCorner.y + scale.y * meshSize.z;
			break;
		default:
			pos.y = 0;
			break;
		}
		
		trans.position = pos;
		trans.localScale = scale;
	}

}
