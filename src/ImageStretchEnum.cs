/// <summary>
/// How ImageStretch fits an image to the screen. None leaves its size alone.
/// </summary>
public enum ImageStretchEnum {
	None,
	FitWidth,
	FitHeight,
	FitWidthAndHeight
}
