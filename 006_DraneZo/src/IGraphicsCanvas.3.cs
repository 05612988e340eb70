/*
 * A drawing surface contract in which every draw and fill call takes a stroke flag, and clipping
 * is set by a shape and can be tested for emptiness.
 */
using System.Drawing;

internal interface IGraphicsCanvas
{
    void Reset();

    /// <summary>
    /// Takes x and y positions as two separate integer arrays alongside the character array.
    /// </summary>
    void DrawText(char[] chars, int[] xPositions, int[] yPositions, bool stroke);

    void DrawArc(RectangleF bounds, PointF start, PointF end, bool stroke);

    /// <summary>
    /// Polygon points come as one flat float array rather than as PointF values.
    /// </summary>
    void DrawPolygon(float[] points, bool stroke);

    void DrawBezier(RectangleF bounds, PointF start, PointF end, bool stroke);

    void FillRectangle(RectangleF bounds, bool stroke);

    void DrawRectangle(RectangleF bounds, bool stroke);

    void DrawEllipse(RectangleF bounds, float radiusX, float radiusY, bool stroke);

    void DrawLine(RectangleF bounds, PointF start, PointF end, bool stroke);

    void SetClip(ClipShape clip);

    bool IsClipEmpty();
}
