/// <summary>
/// Four sizing modes: default, fit by height, fit by width, or fit into a rectangle, with Default
/// as zero.
/// </summary>
internal enum FitMode
{
	Default,
	FitHeight,
	FitWidth,
	FitRect
}
