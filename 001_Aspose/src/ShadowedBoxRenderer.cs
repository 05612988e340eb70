/*
 * Draws a filled rectangle with a border and two inner lines, one an eighth of the way in from the
 * left and one an eighth down from the top, then calls base.DrawOutline. The graphics state is
 * then restored and the brush, path and pen are disposed. DrawText narrows the text area to the
 * part right of the vertical line.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShadowedBoxRenderer : ShapeBase
{
    internal ShadowedBoxRenderer(RenderContext gr, float x, float y, ShapeOptions2 fmt) : base(gr, x, y, fmt)
    {
    }

    internal override void Render()
    {
        float num = bucl;
        float num2 = bucm;
        float num3 = buci.GetRectangle().Width;
        float num4 = buci.GetRectangle().Height;
        RectangleF rectangleF = new RectangleF(num, num2, num3, num4);
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddRectangle(rectangleF);
        Brush fillBrush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), graphicsPath);
        System.Drawing.Drawing2D.GraphicsState gstate = buce.Save();
        buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
        LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
        if (!buci.GetLeftHandle().aqmb())
        {
            buce.FillRectangle(fillBrush, rectangleF);
        }

        if (!buci.GetRightHandle().bera())
        {
            buce.DrawRectangle(pen, num, num2, num3, num4);
            buce.DrawLine(pen, num + num3 / 8f, num2, num + num3 / 8f, num2 + num4);
            buce.DrawLine(pen, num, num2 + num4 / 8f, num + num3, num2 + num4 / 8f);
        }

        base.DrawOutline();
        buce.RestoreState(gstate);
        fillBrush?.Dispose();
        graphicsPath.Dispose();
        pen.Dispose();
    }

    internal override void DrawText(RectangleF rect)
    {
        rect = GetTextBounds(rect);
        base.DrawText(rect);
    }

    private RectangleF GetTextBounds(RectangleF rect)
    {
        // The text starts an eighth of the width in and keeps seven eighths of it: a box at x 0
        // with width 80 gives x 10 and width 70.
        float x = rect.X + rect.Width / 8f;
        float y = rect.Y;
        return new RectangleF(x, y, 7f * rect.Width / 8f, rect.Height);
    }
}
