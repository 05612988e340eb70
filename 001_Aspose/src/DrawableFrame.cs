/*
 * Draws a rectangle with two inner vertical lines, at one eighth and seven eighths of its width,
 * and limits text to the strip between them. DrawFrame fills and outlines the shape under a saved
 * graphics state, then calls lef and restores the state. ArrangeRect narrows the layout rectangle
 * before the base class arranges content in it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class DrawableFrame : ShapeBase
{
    internal DrawableFrame(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options)
    {
    }

    internal override void DrawFrame()
    {
        float left = bucl;
        float top = bucm;
        float width = buci.GetRectangle().Width;
        float height = buci.GetRectangle().Height;
        RectangleF rect = new RectangleF(left, top, width, height);
        // The state is saved so the anti-alias mode set next is undone by RestoreState at the end.
        GraphicsState gs = buce.Save();
        buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
        GraphicsPath path = new GraphicsPath();
        path.AddRectangle(rect);
        Brush bg = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), path);
        LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
        // The fill and the outline are each skipped on their own check, so a shape can have only
        // one of them.
        if (!buci.GetLeftHandle().aqmb())
        {
            buce.FillRectangle(bg, rect);
        }
        if (!buci.GetRightHandle().bera())
        {
            buce.DrawRectangle(pen, left, top, width, height);
            buce.DrawLine(pen, left + width / 8f, top, left + width / 8f, top + height);
            buce.DrawLine(pen, left + 7f * width / 8f, top, left + 7f * width / 8f, top + height);
        }
        // lef runs before RestoreState, so it still runs with anti-aliasing on.
        base.lef();
        buce.RestoreState(gs);
        bg?.Dispose();
        path.Dispose();
    }

    internal override void ArrangeRect(RectangleF rect)
    {
        rect = GetInnerRect(rect);
        base.ArrangeRect(rect);
    }

    /// <summary>
    /// Example: rect (0,0,80,40) gives inner (10,0,60,40); for vertical text the box turns about
    /// its centre to (20,-10,40,60).
    /// </summary>
    private RectangleF GetInnerRect(RectangleF rect)
    {
        float left = rect.X + rect.Width / 8f;
        float top = rect.Y;
        RectangleF inner = new RectangleF(left, top, 3f * rect.Width / 4f, rect.Height);
        if (buci.IsVerticalText())
        {
            float centerX = inner.X + inner.Width / 2f;
            float centerY = inner.Y + inner.Height / 2f;
            inner.X = centerX - inner.Height / 2f;
            inner.Y = centerY - inner.Width / 2f;
            float width = inner.Width;
            inner.Width = inner.Height;
            inner.Height = width;
        }
        return inner;
    }
}
