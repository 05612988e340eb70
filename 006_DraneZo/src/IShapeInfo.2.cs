/*
 * COM-visible shape description that gives bounds, fill and stroke colors, start and end points,
 * and stroke width as System.Drawing values.
 */
using System.Drawing;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Exchange | CompatibilityLevel.Stable)]
interface IShapeInfo : IGlyphRun, IShapeTransform, BrushPaint
{
    RectangleF GetBounds();

    Color GetFillColor();

    Color GetStrokeColor();

    PointF GetStartPoint();

    PointF GetEndPoint();

    float GetStrokeWidth();
}
