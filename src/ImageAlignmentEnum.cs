/// <summary>
/// Where ImageStretch places a plane vertically.
/// </summary>
public enum ImageAlignmentEnum {
	Center,
	Top,
	Bottom
}
