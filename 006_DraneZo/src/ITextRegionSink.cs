/*
 * Collects text at points and rectangles per page number, and returns the rectangles grouped by
 * page.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextRegionSink
{
    void AddText(string text, PointF location);
    void AddRegion(int pageNumber, RectangleF region);
    IDictionary<int, List<RectangleF>> GetRegionsByPage();
}
