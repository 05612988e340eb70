/*
 * An abstract drawing surface. Subclasses must implement every abstract primitive, covering paths,
 * polygons, rectangles, linear gradients, text, images, clipping, grouping and saved state. The
 * remaining virtual hooks have empty bodies, so a subclass overrides only the ones it needs, and
 * calls to the others have no effect.
 */
using System.Drawing;

internal abstract class Renderer
{
    internal abstract void DrawLinearGradient(RectangleF bounds, PointF start, PointF end);

    internal abstract void FillLinearGradient(RectangleF bounds, PointF start, PointF end);

    internal abstract void FillAndStrokeRectangle(RectangleF bounds);

    [ConditionalWriteAttribute(true)]
    internal abstract void DrawText(PointF location, string text);

    internal abstract void DrawRectangleBounds(RectangleF bounds);

    internal abstract void DrawPath(aun path, LineStyle2 lineStyle, MarkupNode brush);

    internal abstract void DrawPoint(PointF point);

    internal abstract void FillAndStrokeLinearGradient(RectangleF bounds, PointF start, PointF end);

    internal abstract void DrawPolygon(PointF[] points);

    internal abstract void FillPolygon(PointF[] points);

    internal abstract void FillAndStrokePolygon(PointF[] points);

    /// <summary>
    /// Each inner array holds the points of one polygon.
    /// </summary>
    internal abstract void DrawPolyPolygon(PointF[][] polygons);

    internal abstract void FillPolyPolygon(PointF[][] polygons);

    internal abstract void SaveWithClip(RectangleF bounds);

    internal abstract void DrawSizedRectangle(RectangleF bounds, SizeF size);

    internal abstract void DrawImageAt(PointF location, ArgbColor color);

    [ConditionalWriteAttribute(true)]
    internal abstract void DrawImage(RectangleF destination, RectangleF source, byte[] imageData);

    [ConditionalWriteAttribute(true)]
    internal abstract void FillText(PointF location, string text);

    internal abstract void ClipRectangle(RectangleF bounds);

    [ConditionalWriteAttribute(true)]
    internal abstract void DrawTransformedImage(RectangleF destination, RectangleF source, TransformMatrix transform, ArgbColor color, ImageKind2 kind, byte[] imageData);

    /// <summary>
    /// Save and Restore are both abstract, so each subclass decides how state is stored and brought
    /// back.
    /// </summary>
    internal abstract void Save();

    internal abstract void Restore();

    internal abstract void BeginGroup();

    internal abstract void EndGroup();

    internal abstract void BeginPath();

    internal abstract void EndPath();

    internal abstract void ClosePath();

    internal abstract void DrawShape(ctz shape);

    internal abstract void DrawStyle(FillMode2 mode);

    public abstract void SetClipping(bool enabled);

    /// <summary>
    /// Protected, so only subclasses can create instances.
    /// </summary>
    protected Renderer()
    {
    }

    /// <summary>
    /// The empty default body means a renderer that does not override this does nothing on Reset.
    /// </summary>
    [ConditionalWriteAttribute(true)]
    internal virtual void Reset()
    {
    }

    internal virtual void Flush()
    {
    }

    internal virtual void Clip(RectangleF bounds)
    {
    }

    internal virtual void ClipOut(RectangleF bounds)
    {
    }

    internal virtual void FillAndStroke()
    {
    }

    internal virtual void End()
    {
    }
}
