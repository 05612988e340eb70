/*
 * Defines the drawing surface that renderers implement. Its abstract members cover shapes, text
 * and images, graphics state, groups, clipping, transforms, brushes and antialiasing. Flush,
 * Begin, ClipRect, ClipRegion, Reset and Finish have empty defaults, so a renderer only overrides
 * the hooks it needs.
 */
using System.Drawing;

internal abstract class GraphicsRendererBase {
    internal abstract void DrawArc(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end);
    internal abstract void DrawPie(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end);
    internal abstract void DrawRectangle(System.Drawing.RectangleF rect);
    [ElementTagAttribute(true)]
    internal abstract void DrawString(System.Drawing.PointF location, string text);
    internal abstract void FillRectangle(System.Drawing.RectangleF rect);
    internal abstract void DrawImageWithPen(ImageHandle2 image, PenSettings pen, BrushBase3 brush);
    internal abstract void DrawPoint(System.Drawing.PointF point);
    internal abstract void DrawChord(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end);
    internal abstract void DrawPolygon(System.Drawing.PointF[] points);
    internal abstract void DrawLines(System.Drawing.PointF[] points);
    internal abstract void FillPolygon(System.Drawing.PointF[] points);
    internal abstract void DrawPaths(System.Drawing.PointF[][] paths);
    internal abstract void FillPaths(System.Drawing.PointF[][] paths);
    internal abstract void FillEllipse(System.Drawing.RectangleF rect);
    internal abstract void DrawImageScaled(System.Drawing.RectangleF rect, System.Drawing.SizeF size);
    internal abstract void DrawText(System.Drawing.PointF location, ColorValue6 color);
    [ElementTagAttribute(true)]
    internal abstract void DrawImageRaw(System.Drawing.RectangleF destination, System.Drawing.RectangleF source, byte[] data);
    [ElementTagAttribute(true)]
    internal abstract void DrawTextAt(System.Drawing.PointF location, string text);
    internal abstract void FillRegion(System.Drawing.RectangleF rect);
    [ElementTagAttribute(true)]
    internal abstract void DrawImageFromBytes(System.Drawing.RectangleF destination, System.Drawing.RectangleF source, TransformMatrix2 transform, ColorValue6 color, BlendMode5 blendMode, byte[] data);
    /// <summary>
    /// Save/Restore, BeginGroup/EndGroup and PushClip/PopClip are declared as pairs, but this base
    /// class does not check their nesting; each renderer keeps whatever state they need.
    /// </summary>
    internal abstract void Save();
    internal abstract void Restore();
    internal abstract void BeginGroup();
    internal abstract void EndGroup();
    internal abstract void PushClip();
    internal abstract void PopClip();
    internal abstract void ResetTransform();
    internal abstract void SetTransform(ClipState state);
    internal abstract void SetBrush(BrushBase2 brush);
    public abstract void SetAntialias(bool enabled);
    [ElementTagAttribute(true)]
    internal virtual void Flush() {
    }
    internal virtual void Begin() {
    }
    /// <summary>
    /// Both clip hooks do nothing by default, so a renderer that keeps the defaults draws
    /// unclipped.
    /// </summary>
    internal virtual void ClipRect(System.Drawing.RectangleF rect) {
    }
    internal virtual void ClipRegion(System.Drawing.RectangleF rect) {
    }
    internal virtual void Reset() {
    }
    internal virtual void Finish() {
    }
}
