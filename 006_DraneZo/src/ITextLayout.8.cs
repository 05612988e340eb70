/// <summary>
/// Collects text at origin points and per-page rectangles; GetBounds returns a dictionary from int
/// keys to RectangleF lists.
/// </summary>
internal interface ITextLayout
{
    void AddText(string text, System.Drawing.PointF origin);
    void AddBounds(int page, System.Drawing.RectangleF bbox);
    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetBounds();
}
