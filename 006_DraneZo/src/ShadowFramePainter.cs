/*
 * Draws a square box centered in a cell, filled with WhiteSmoke and stroked in dark gray, with an
 * arrow and a heavier black stroke added when the box is checked.
 */
using System;
using System.Drawing;
using System.Linq;
sealed class ShadowFramePainter : CellLayout
{
    public override void Draw(PageRenderer4 renderer, IPrintSession session, float width, float height, RenderOptions9 options)
    {
        // The side is the shorter dimension less 1 and the offsets center it, e.g. width 20 and
        // height 10 give size 9, offsetX 5.5 and offsetY 0.5.
        float size = Math.Min(width, height) - 1f;
        float offsetX = (width - size) / 2f;
        float offsetY = (height - size) / 2f;
        // After this transform the rectangle is drawn at the origin yet lands centered in the
        // cell.
        session.GetGraphics().MultiplyTransform(((IGraphicsFactory)renderer.GetFactory()).SetMatrix(1f, 0f, 0f, 1f, offsetX, offsetY));
        session.AddRectangle(new RectangleF(0f, 0f, size, size));
        session.GetGraphics().FillPath(renderer.GetFactory().CreateSolidBrush(Color.WhiteSmoke));
        renderer.RenderSetup(renderer.GetFactory().CreateSolidBrush(renderer.ScaleColor(Color.DarkGray)), 1f);
        session.SetClip2(FillRule3.NonZero);
        if (this.isChecked)
        {
            renderer.DrawArrow(size);
            // The stroke width scales with the box, e.g. 1.8 for a size of 9.
            renderer.RenderSetup(renderer.GetFactory().CreateSolidBrush(renderer.ScaleColor(Color.Black)), size * 0.2f);
            session.ClosePath();
        }
    }
}
