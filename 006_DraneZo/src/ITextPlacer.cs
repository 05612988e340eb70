/*
 * Draws strings at points. SetRegion's int and rectangle match the key and element types of the
 * dictionary that GetRegions returns.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextPlacer
{
    //
    // Instance methods
    //
    void DrawText(string p0, PointF p1);

    void SetRegion(int p0, RectangleF p1);

    IDictionary<int, List<RectangleF>> GetRegions();
}
