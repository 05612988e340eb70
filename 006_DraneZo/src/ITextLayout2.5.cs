/// <summary>
/// Text layout that sets text by string or int, at an index or a point, sets bounds per index, and
/// returns lines as lists of rectangles keyed by int.
/// </summary>
internal interface ITextLayout2
{
    void SetText(string text);

    void SetText(int value);

    void SetTextAt(int index, string text);

    void SetTextAt(System.Drawing.PointF point, int index, string text);

    void SetBounds(int index, System.Drawing.RectangleF bounds);

    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetLines();
}
