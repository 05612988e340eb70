/// <summary>
/// Collects placed glyph text and per-page boxes, and returns the boxes grouped by page number.
/// </summary>
internal interface IDocumentSink
{
    void AddGlyph(string text, System.Drawing.PointF position);

    void AddBox(int pageNumber, System.Drawing.RectangleF box);

    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetBoxes();
}
