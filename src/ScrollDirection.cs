/// <summary>
/// The way ShiftTexture scrolls a texture.
/// </summary>
public enum ScrollDirection {
	LeftToRight,
	DownToUp,
	LeftToRightAndDownToUp
}
