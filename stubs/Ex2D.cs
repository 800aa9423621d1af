// Stand-in for the Ex2D sprite plug-in (not Ex2D itself): sprites, sprite fonts and atlases as names
// and sizes, with no drawing.
using System.Collections.Generic;
using UnityEngine;

public class exPlane : MonoBehaviour {
	public Camera renderCamera { get { return Camera.main; } }
}

public class exSprite : exPlane {
	public exAtlas atlas;
	public int index;
	public bool customSize;
	public float width, height;

	public exAtlas.Element GetCurrentElement() {
		return atlas.elements[index];
	}

	/// <summary>Shows element index of atlas, at the element's size unless customSize.</summary>
	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset) {
		this.atlas = atlas;
		this.index = index;
		if (!customSize) {
			width = GetCurrentElement().trimRect.width;
			height = GetCurrentElement().trimRect.height;
		}
	}
}

public class exSpriteFont : exPlane {
	public string text = "";
}

public class exAtlas {
	public class Element {
		public string name;
		public Rect trimRect;
	}

	public List<Element> elements = new List<Element>();

	public int GetIndexByName(string name) {
		return elements.FindIndex(e => e.name == name);
	}
}

public class exPixelPerfectCamera : MonoBehaviour {
	public float height;
}
