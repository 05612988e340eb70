/*
 * Records named anchor points and per-page rectangles, returning the rectangles grouped by page
 * number.
 */
using System.Collections.Generic;
using System.Drawing;
internal interface IRegionMap {
    void AddAnchor(string name, PointF point);
    void AddRegion(int page, RectangleF region);
    IDictionary<int, List<RectangleF>> GetRegions();
}
