/*
 * Declares the drawing surface a renderer must provide: strokes and fills of arcs, rectangles,
 * polygons, paths and ellipses, along with output of images, text and glyphs, clipping, transform
 * and blend state, and grouping. The drawing and state members are abstract, so every concrete
 * renderer implements them. The page, viewport, bounds and batch members are virtual with empty
 * bodies, so an implementation may ignore them.
 */
using System.Drawing;

internal abstract class GraphicsRendererBase
{
    internal abstract void DrawArc(RectangleF bounds, PointF start, PointF end);

    internal abstract void DrawArcTo(RectangleF bounds, PointF start, PointF end);

    internal abstract void FillRectangle(RectangleF rectangle);

    [SkipPort(true)]
    internal abstract void DrawString(PointF location, string text);

    internal abstract void DrawRectangle(RectangleF rectangle);

    internal abstract void DrawImage(RegionMap region, StrokeStyle5 style, ScaledSource source);

    internal abstract void DrawPoint(PointF point);

    internal abstract void FillArc(RectangleF bounds, PointF start, PointF end);

    internal abstract void DrawPolygon(PointF[] points);

    internal abstract void FillPolygon(PointF[] points);

    internal abstract void DrawPolyline(PointF[] points);

    /// <summary>
    /// Each inner array holds one figure's points, so a path with two subpaths passes two arrays.
    /// </summary>
    internal abstract void DrawPath(PointF[][] figures);

    internal abstract void FillPath(PointF[][] figures);

    internal abstract void FillEllipse(RectangleF bounds);

    internal abstract void DrawTiledRectangle(RectangleF bounds, SizeF tileSize);

    internal abstract void DrawGlyph(PointF location, ColorValue9 color);

    [SkipPort(true)]
    internal abstract void DrawImageData(RectangleF destination, RectangleF source, byte[] data);

    [SkipPort(true)]
    internal abstract void DrawText(PointF location, string text);

    internal abstract void SetClip(RectangleF bounds);

    [SkipPort(true)]
    internal abstract void DrawPattern(RectangleF destination, RectangleF source, TransformMatrix4 transform, ColorValue9 color, BitBltRopCode ropCode, byte[] data);

    /// <summary>
    /// SaveState and RestoreState, like BeginGroup/EndGroup and BeginLayer/EndLayer, are declared
    /// as pairs; this base class does not check how they nest.
    /// </summary>
    internal abstract void SaveState();

    internal abstract void RestoreState();

    internal abstract void BeginGroup();

    internal abstract void EndGroup();

    internal abstract void BeginLayer();

    internal abstract void EndLayer();

    internal abstract void ResetClip();

    internal abstract void SetTransform(GraphicsTransform transform);

    internal abstract void SetBlendMode(FillRule2 mode);

    /// <summary>
    /// The only public member; all the others are internal.
    /// </summary>
    public abstract void SetVisible(bool visible);

    [SkipPort(true)]
    internal virtual void BeginPage()
    {
    }

    internal virtual void EndPage()
    {
    }

    internal virtual void SetViewport(RectangleF viewport)
    {
    }

    internal virtual void SetBounds(RectangleF bounds)
    {
    }

    internal virtual void BeginBatch()
    {
    }

    internal virtual void EndBatch()
    {
    }
}
