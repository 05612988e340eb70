using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Bounds are grouped by int index, and one index can hold several rectangles.
/// </summary>
internal interface ITextMeasurer
{
    void AddText(string text, PointF position);
    void AddBounds(int index, RectangleF bounds);
    IDictionary<int, List<RectangleF>> GetBounds();
}
