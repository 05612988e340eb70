/// <summary>
/// Sealed class holding a private float width and a private list of path segments.
/// </summary>
internal sealed class ShapeStyle
{
	private float width;
	private System.Collections.Generic.List<PathSegment> segments;
}
