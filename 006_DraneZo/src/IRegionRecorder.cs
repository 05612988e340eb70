/*
 * Draws text at a point and an int-tagged rectangle, and exposes lists of rectangles keyed by int.
 */
using System.Drawing;

interface IRegionRecorder
{
    void DrawText(string p0, PointF p1);
    void DrawRegion(int p0, RectangleF p1);
    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<RectangleF>> Regions();
}
