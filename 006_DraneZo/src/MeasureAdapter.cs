/// <summary>
/// Exposes the base layer's anchor count as the width and its limit count as the height.
/// </summary>
internal sealed class MeasureAdapter : ShapeLayer3, IDimensionProvider
{
	public int GetWidth() => GetAnchorCount();

	public int GetHeight() => GetLimitCount();
}
