/// <summary>
/// Collects text at positions and bounds by index, then returns the bounds it holds as lists of
/// rectangles keyed by an int index.
/// </summary>
internal interface ITextMeasurer
{
	void AddText(string text, System.Drawing.PointF position);

	void AddBounds(int index, System.Drawing.RectangleF bounds);

	System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetBounds();
}
