/*
 * Draws a cylinder inside the render context's rectangle, with a filled body and an outline, each
 * drawn only when its handle is not none. The top and bottom caps are ellipses one third of the
 * height tall. The graphics state is saved before drawing and restored after the base drawing, so
 * the anti-aliasing set here does not leak. ArrangeBounds narrows the rectangle passed on to the
 * base to the middle half of the shape's height.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CylinderShape4 : ShapeBase
{
    internal CylinderShape4(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, (ShapeObject)renderer)
    {
    }

    internal override void DrawCylinder()
    {
        // Get the original coordinates
        float x = this._x;
        float y = this._y;

        // Get width
        float width = this.RenderContext2.GetRectangle().Width;
        // Get height
        float height = this.RenderContext2.GetRectangle().Height;
        RectangleF arc = new RectangleF(x, y, width, height);

        // Get GraphicsState 
        GraphicsState gs = this.GraphicsCanvas.Save();
        // Set SmoothingMode
        this.GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        GraphicsPath gp1 = new GraphicsPath();

        gp1.AddRectangle(arc);

        // The fill brush is built from a rectangle path covering the whole bounds, so gradients
        // span the full cylinder.
        Brush b = BrushFactory2.GetFillBrush(this.RenderContext2.GetLeftHandle(), gp1);
        LinePen p = BrushFactory2.CreateLinePen(this.RenderContext2.GetRightHandle());

        if (!this.RenderContext2.GetLeftHandle().IsNone())
        {
            // The full top ellipse is filled first so the cap is solid; the path below then fills
            // the body. With height 90, the caps are 30 tall and the sides run from y+15 to y+75.
            this.GraphicsCanvas.FillEllipse(b, x, y, width, height / 3f);
            GraphicsPath gp = new GraphicsPath();
            // The top arc sweeps 0 to 180 degrees through the cap's lower half, and the bottom arc
            // sweeps back from 180 by -180 through its lower half, giving the visible front
            // outline.
            gp.AddArc(x, y, width, height / 3f, 0, 180);
            gp.AddLine(x, y + height / 6F, x, y + 5 * height / 6);
            gp.AddArc(x, y + 2f * height / 3f, width, height / 3f, 180, -180);
            gp.AddLine(x + width, y + 5 * height / 6, x + width, y + height / 6);
            gp.CloseFigure();
            this.GraphicsCanvas.FillPath(b, gp);
        }

        // Draw the border
        if (!this.RenderContext2.GetRightHandle().IsNone())
        {
            // The whole top ellipse is outlined so the cap's back edge shows, while the bottom cap
            // only gets its front arc.
            this.GraphicsCanvas.DrawEllipse(p, x, y, width, height / 3F);
            this.GraphicsCanvas.DrawArc(p, x, y, width, height / 3F, 0, 180);
            this.GraphicsCanvas.DrawLine(p, x, y + height / 6f, x, y + 5 * height / 6);
            this.GraphicsCanvas.DrawArc(p, x, y + 2f * height / 3f, width, height / 3F, 180, -180);
            this.GraphicsCanvas.DrawLine(p, x + width, y + 5 * height / 6, x + width, y + height / 6F);
        }

        // The base drawing runs before the state is restored, so it still uses the anti-aliasing
        // set above.
        base.Draw();
        this.GraphicsCanvas.RestoreState(gs);
    }

    internal override void ArrangeBounds(RectangleF rect)
    {
        rect = this.ModifyRectangle(rect);
        base.ArrangeBounds(rect);
    }

    private RectangleF ModifyRectangle(RectangleF rect)
    {
        RectangleF r = rect;
        float x = r.X;
        // Keeps the middle half of the height, starting a third of the way down. For a rectangle
        // at y=0 with height 60, the result starts at y=20 and is 30 tall.
        float y = r.Y + 2f * r.Height / 6;
        float width = r.Width;
        float height = r.Height * 3f / 6;
        return new RectangleF(x, y, width, height);
    }
}
