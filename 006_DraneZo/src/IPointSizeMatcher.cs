/// <summary>
/// Tries a match, and can adjust the location and size that are passed by reference.
/// </summary>
internal interface IPointSizeMatcher
{
	bool TryMatch(ref System.Drawing.PointF location, ref System.Drawing.SizeF size);
}
