/*
 * Text output that writes strings or int codes, optionally at an index or point. It records
 * rectangles under int keys, which GetRegions reads back.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextRenderer
{
    void Write(string p0);
    void WriteCode(int p0);
    void WriteAt(int p0, string p1);
    void WriteAtPoint(PointF p0, int p1, string p2);
    void SetArea(int p0, RectangleF p1);
    IDictionary<int, List<RectangleF>> GetRegions();
}
