/// <summary>
/// Measures text laid out along a path within a given width. It returns the measured size and the
/// path segments, and reports whether the text fits.
/// </summary>
internal interface IPathMeasurer
{
	void Measure(PathGeometry geometry, TextLayout layout, double width, out double measuredWidth, out double measuredHeight, out PathSegment[] segments, out bool fits, bool strict);
	void Measure(PathGeometry geometry, TextLayout layout, double width, out double measuredWidth, out double measuredHeight, out PathSegment[] segments, out bool fits);
}
