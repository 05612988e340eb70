/*
 * Builds a ring outline for a shape as two ellipses in one GraphicsPath: an outer one and an inner
 * one shrunk by a thickness ratio.
 */
using System;
internal sealed class RingShape : ShapeBase
{
    internal RingShape(RenderContext context, float left, float top, ShapeRenderer2 renderer)
        : base(context, left, top, (ShapeObject)renderer)
    {
    }

    internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF bounds)
    {
        float bucl = base.bucl;
        float bucm = base.bucm;
        float num = base.RenderContext2.GetRectangle().Width;
        float num2 = base.RenderContext2.GetRectangle().Height;
        float num3 = 0f;
        // The thickness ratio is the first buyr entry's GetRow() divided by ShapeScale, or 0.25
        // when the list is empty.
        num3 = ((base.RenderContext2.GetFrame().buyr.Count > 0) ? (Convert.ToSingle(((IndexPair2)base.RenderContext2.GetFrame().buyr[0]).GetRow()) / base.ShapeScale) : 0.25f);
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF(bucl, bucm, num, num2);
        graphicsPath.AddEllipse(rect);
        // A negative inflate shrinks each side by ratio times the size. With width 100, height 60
        // and ratio 0.25, each side moves in by 25 and 15, so the inner ellipse is 50 by 30.
        rect.Inflate((0f - num3) * num, (0f - num3) * num2);
        // A GraphicsPath fills in Alternate mode by default, so the inner ellipse is left as a
        // hole when filled.
        graphicsPath.AddEllipse(rect);
        return graphicsPath;
    }
}
