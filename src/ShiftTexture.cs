/*
 * Scrolls this object's texture each frame by lowering its material's texture offset along x, y or
 * both, at damping offset units per second. Start caches the material and Update moves the offset
 * every frame after that.
 */
using UnityEngine;

public class ShiftTexture : MonoBehaviour {

    public ScrollDirection direction;
    public bool reverse;
    public float damping = 1;
    private Material mat;

    public void Start() {
        Renderer meshRenderer = (Renderer)GetComponent(typeof(Renderer));
        // Reading renderer.material gives this object its own material copy, so the scrolling
        // changes only this renderer.
        mat = meshRenderer.material;
    }

    public void Update() {
        if (mat != null) {
            // The offset grows with damping, so LevelManager speeds up scrolling by scaling
            // damping.
            float offset = damping * Time.deltaTime;

            switch (direction) {
                case ScrollDirection.LeftToRight :
                    // With damping 1 at 60 frames per second, x drops by about 0.0167 each frame,
                    // which is one full texture repeat per second.
                    mat.mainTextureOffset = new Vector2(mat.mainTextureOffset.x - offset, mat.mainTextureOffset.y);
                break;
                case ScrollDirection.DownToUp :
                    mat.mainTextureOffset = new Vector2(mat.mainTextureOffset.x, mat.mainTextureOffset.y - offset);
                break;

                // Applies both shifts in turn, moving the texture diagonally.
                case ScrollDirection.LeftToRightAndDownToUp :
                    mat.mainTextureOffset = new Vector2(mat.mainTextureOffset.x - offset, mat.mainTextureOffset.y);
                    mat.mainTextureOffset = new Vector2(mat.mainTextureOffset.x, mat.mainTextureOffset.y - offset);
                break;
            }
        }
    }
}
