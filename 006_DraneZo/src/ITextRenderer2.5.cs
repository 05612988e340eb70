/// <summary>
/// Draws strings and numbered regions; GetRegions returns the rectangles grouped by region index.
/// </summary>
internal interface ITextRenderer2
{
    void DrawString(string text, System.Drawing.PointF location);
    void DrawRegion(int index, System.Drawing.RectangleF area);
    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetRegions();
}
