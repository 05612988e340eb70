/*
 * A base drawing target whose drawing methods are all virtual and empty, so a subclass overrides
 * only the primitives it supports and the rest do nothing. Each instance keeps the enclosing
 * DrawingVisitor that was passed at construction and returns it from GetParent, which lets targets
 * be nested.
 */
using System.Collections.Generic;
using System.Drawing;

internal class DrawingVisitor
{
    private DrawingVisitor containerElement;

    /// <summary>
    /// Nothing checks containerElement, so GetParent returns exactly what was passed here.
    /// </summary>
    public DrawingVisitor(DrawingVisitor containerElement)
    {
        this.containerElement = containerElement;
    }

    public DrawingVisitor GetParent()
    {
        return this.containerElement;
    }

    /// <summary>
    /// Calling a method that a subclass did not override produces no output and raises no error, so
    /// a missing override goes unnoticed.
    /// </summary>
    public virtual void DrawText(kb font, ArgbColor fontColor, ArgbColor bkColor, PointF pos, string text, SizeF layoutSize, float angle, string fontName)
    { }

    public virtual void DrawBezier(PointF start, PointF control1, PointF control2, PointF end)
    { }

    public virtual void DrawLabel(PointF pos, string text)
    { }

    public virtual void DrawImage(SizeF imageSize, PointF imagePos, byte[] image, wsy imageFormat, string strImageKey)
    { }

    public virtual void DrawPolygon(List<PointF> pts)
    { }

    public virtual void DrawTextBox(PointF pos, string text, SizeF layoutSize, bool visibleNewLines)
    { }

    public virtual void DrawTextLines(PointF pos, string text, List<string> strings, int size, RectangleF rectSrc)
    { }

    public virtual void DrawTextInRect(PointF pos, string text, bool underline, RectangleF rectSrc)
    { }

    public virtual void DrawEllipse(PointF pos, SizeF layoutSize, float angle, float height)
    { }

    public virtual void DrawShape(ard shape)
    { }

    public virtual void DrawNumberedLabel(PointF pos, string text, int fontSize)
    { }
}
