/// <summary>
/// Appends text or integers, highlights by index, optionally at a point, and marks rectangles by
/// index. The marked rectangles can be read back as lists keyed by index.
/// </summary>
internal interface IRegionPainter {
    void Append(string text);
    void Append(int value);
    void Highlight(int index, string text);
    void Highlight(System.Drawing.PointF point, int index, string text);
    void Mark(int index, System.Drawing.RectangleF region);
    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetRegions();
}
