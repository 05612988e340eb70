/// <summary>
/// Accepts text appended as a string or an int code, or inserted at an index, and stores rectangles
/// per int index that are read back as a map of lists.
/// </summary>
internal interface ITextLayout
{
	void AppendText(string text);

	void AppendText(int code);

	void InsertText(int index, string text);

	void InsertText(System.Drawing.PointF position, int index, string text);

	void SetRegion(int index, System.Drawing.RectangleF region);

	System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetRegionMap();
}
