/*
 * Collects named points and page-numbered rectangles, and returns the rectangles grouped by int
 * page.
 */
using System.Collections.Generic;
using System.Drawing;

interface IRegionCollector
{
    void AddPoint(string name, PointF point);
    void AddRegion(int page, RectangleF region);
    IDictionary<int, List<RectangleF>> GetRegions();
}
