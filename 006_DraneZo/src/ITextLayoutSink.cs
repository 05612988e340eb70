/*
 * Collects text at points, plus rectangles grouped by integer index and returned as lists.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextLayoutSink {
    void AddText(string text, PointF location);
    void AddRectangle(int index, RectangleF rectangle);
    IDictionary<int, List<RectangleF>> GetRectangles();
}
