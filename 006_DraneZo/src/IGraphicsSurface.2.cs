/*
 * Disposable drawing surface that fills, strokes and clips shapes, draws lines, arcs, ellipses,
 * images and rounded rectangles, measures text, and hit-tests points. SetPaint, SetFill,
 * ContainsPoint, IsInside and Restore each have an overload with a leading IRenderContext and one
 * without. Rectangle, arc and clip calls take doubles, while line, ellipse, bounds, viewport and
 * hit-test calls take floats, so callers holding one precision must convert to the other.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGraphicsSurface : IDisposable
{
    //
    // Instance methods
    //
    IShapeStyle BeginGroup();

    void FillRectangle(double p0, double p1, double p2, double p3, double p4);

    /// <summary>
    /// Same five doubles as the overload above, plus a trailing bool.
    /// </summary>
    void FillRectangle(double p0, double p1, double p2, double p3, double p4, bool p5);

    void StrokeRectangle(double p0, double p1, double p2, double p3, double p4);

    void ResetClip();

    void DrawArc(double p0, double p1, double p2, double p3, double p4, double p5);

    void DrawLine(float p0, float p1, float p2, float p3);

    void SetPaint(PointCoordinate p0);

    void SetPaint(IRenderContext p0, PointCoordinate p1);

    /// <summary>
    /// EndGroup takes no argument, so the IShapeStyle that BeginGroup returned is not passed back
    /// here.
    /// </summary>
    void EndGroup();

    void DrawImage(byte[] p0, TileBuffer p1, RectangleF p2);

    void DrawRoundedRectangle(double p0, double p1, double p2, double p3, double p4, double p5, double p6);

    void DrawRoundedRectangle(double p0, double p1, double p2, double p3, double p4, double p5, double p6, bool p7);

    void SetFill(PointCoordinate p0);

    void SetFill(IRenderContext p0, PointCoordinate p1);

    void DrawEllipse(float p0, float p1, float p2, float p3);

    RectangleF GetClipBounds();

    /// <summary>
    /// FindCell returns the same tuple type that SetCellAt accepts, so a found cell can be handed
    /// straight back together with two ints.
    /// </summary>
    Tuple<int, int, CellData> FindCell(float p0, float p1, float p2, float p3);

    bool ContainsPoint(float p0, float p1, PointCoordinate p2);

    bool ContainsPoint(IRenderContext p0, float p1, float p2, PointCoordinate p3);

    bool IsInside(float p0, float p1);

    bool IsInside(IRenderContext p0, float p1, float p2);

    float MeasureText(string p0);

    void SetCellAt(Tuple<int, int, CellData> p0, int p1, int p2);

    void ClipRectangle(double p0, double p1, double p2, double p3);

    void SetBounds(float p0, float p1, float p2, float p3);

    void Reset();

    void Save();

    void Restore();

    void Restore(IRenderContext p0);

    void SetViewport(float p0, float p1, float p2, float p3);
}
