/*
 * Draws chart markers for a ChartTitle owner. Initialize creates the two drawing helpers, bpid as
 * BrushFactory3 and bpie as FillFormat3, and a default size of 7 points in pixels at the owner's
 * DPI. ApplyStyle and ApplySize take effect only while bpin() reports Automatic. AddPoint draws a
 * picture marker as an image-sized rectangle centred on the point and hands every other shape to
 * DrawMarker. DrawMarker builds a path, rectangle or line segments for the current shape and
 * passes them to bxdv on the primary helper and aohy on bpie.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class MarkerDrawer : EffectStyle
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ChartTitle owner;

    internal MarkerDrawer(ChartTitle owner, object tag)
    {
        this.owner = owner;
        this.bpii = tag;
        this.Initialize();
    }

    private void Initialize()
    {
        this.bpid = new BrushFactory3(this.owner, this.bpii, ElementKind2.Marker);
        this.bpie = new FillFormat3(this.owner, BrushKind.Marker);
        RenderContext context = this.owner.Mode();
        float dpi;
        // With no render context, 96 DPI is assumed; otherwise the value OffsetX returns is used
        // as the DPI.
        if (context == null)
            dpi = 96f;
        else
            dpi = context.OffsetX();
        // Example: at 96 DPI, 7 * 96 / 72 = 9.33, which RoundToInt turns into 9 pixels.
        this.bpif = DrawingUtils.RoundToInt((double)(7f * dpi / 72f));
    }

    internal BrushFactory3 GetPrimaryPen() => (BrushFactory3)this.bpid;

    internal FillFormat3 GetSecondaryPen() => (FillFormat3)this.bpie;

    internal void ApplyStyle(MarkerShape style)
    {
        // An explicit marker shape is kept; only an Automatic one takes the given style.
        if (this.bpin() != MarkerShape.Automatic)
            return;
        this.bpik(style);
    }

    internal void ApplySize(int size)
    {
        if (this.bpin() != MarkerShape.Automatic)
            return;
        RenderContext context = this.owner.Mode();
        float dpi;
        if (context == null)
            dpi = 96f;
        else
            dpi = context.OffsetX();
        // size is in points; for example, size 10 at 144 DPI gives 20 pixels.
        this.bpif = DrawingUtils.RoundToInt((double)(size * dpi / 72f));
    }

    internal void AddPoint(float x, float y)
    {
        // This branch checks bpig, while DrawMarker switches on bpin(). A picture is drawn only
        // when acqc() is true and the acqd().wfa().qku() chain is non-null; otherwise nothing is
        // drawn for the point.
        if (this.bpig == MarkerShape.Picture)
        {
            if (this.GetPrimaryPen().acqc() && this.GetPrimaryPen().acqd().wfa() != null && this.GetPrimaryPen().acqd().wfa().qku() != null)
            {
                Size size = this.GetPrimaryPen().acqd().wfc().bgpg();
                GraphicsPath path = new GraphicsPath();
                // Centres the image box on the point: a 16x10 image at (100,50) starts at (92,45).
                x -= size.Width / 2f;
                y -= size.Height / 2f;
                path.AddRectangle(new RectangleF(x, y, (float)size.Width, (float)size.Height));
                this.GetPrimaryPen().bxdv(path);
                this.bpie.aohy(path);
                path.Dispose();
            }
        }
        else
            this.DrawMarker(x, y, (float)this.bpim());
    }

    internal void DrawMarker(float x, float y, float size)
    {
        // A None shape draws nothing, and the path is never created.
        if (this.bpin() == MarkerShape.None)
            return;
        // Because half is rounded, square, circle and cross shapes span 2*half pixels, which is
        // always even; size 10 gives half 5 and a 10-pixel box.
        int half = DrawingUtils.RoundToInt((double)(size / 2f));
        GraphicsPath path = new GraphicsPath();
        RectangleF bounds = RectangleF.Empty;
        float inset;
        int dashWidth;
        int dashHeight;
        switch (this.bpin())
        {
            // The points go left, top, right, bottom around (x,y).
            case MarkerShape.Diamond:
                PointF[] diamond = new PointF[4];
                DrawingUtils.ProcessPoints(diamond);
                diamond[0].X = x - half;
                diamond[0].Y = y;
                diamond[1].X = x;
                diamond[1].Y = y - half;
                diamond[2].X = x + half;
                diamond[2].Y = y;
                diamond[3].X = x;
                diamond[3].Y = y + half;
                path.AddPolygon(diamond);
                this.GetPrimaryPen().bxdv(path);
                this.bpie.aohy(path);
                break;
            case MarkerShape.Square:
            // A Picture shape that reaches DrawMarker is drawn as a plain square.
            case MarkerShape.Picture:
                x -= half;
                y -= half;
                path.AddRectangle(new RectangleF(x, y, (float)(2 * half), (float)(2 * half)));
                this.GetPrimaryPen().bxdv(path);
                this.bpie.aohy(path);
                break;
            // The apex is at the top because y grows downward in the drawing surface.
            case MarkerShape.Triangle:
                PointF[] triangle = new PointF[3];
                DrawingUtils.ProcessPoints(triangle);
                triangle[0].X = x - half;
                triangle[0].Y = y + half;
                triangle[1].X = x;
                triangle[1].Y = y - half;
                triangle[2].X = x + half;
                triangle[2].Y = y + half;
                path.AddPolygon(triangle);
                this.GetPrimaryPen().bxdv(path);
                this.bpie.aohy(path);
                break;
            // Only the bounding rectangle goes to the primary helper; the shape itself is made of
            // the two diagonals drawn by bpie.
            case MarkerShape.X:
            case MarkerShape.Star:
                x -= half;
                y -= half;
                bounds = new RectangleF(x, y, (float)(half * 2), (float)(half * 2));
                this.GetPrimaryPen().bxdv(bounds);
                // When acpu() is non-zero or bgxj() is above 1, the box shrinks by bgxj()/2 * sin
                // 45 degrees on each side; a bgxj() of 4 gives about 1.41.
                if ((int)this.GetPrimaryPen().acpu() != 0 || this.bpie.bgxj() > 1.0)
                {
                    inset = (float)(this.bpie.bgxj() / 2.0 * Math.Sin(Math.PI / 4.0));
                    bounds.Inflate(-inset, -inset);
                }
                this.bpie.aohy(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
                this.bpie.aohy(bounds.Left, bounds.Bottom, bounds.Right, bounds.Top);
                // X stops after the two diagonals; Star also adds a vertical line through the
                // centre.
                if (this.bpin() != MarkerShape.Star)
                    break;
                this.bpie.aohy(bounds.Left + bounds.Width / 2f, bounds.Top, bounds.Left + bounds.Width / 2f, bounds.Bottom);
                break;
            case MarkerShape.Circle:
                x -= half;
                y -= half;
                path.AddEllipse(x, y, (float)(half * 2), (float)(half * 2));
                this.GetPrimaryPen().bxdv(path);
                this.bpie.aohy(path);
                break;
            case MarkerShape.Plus:
                x -= half;
                y -= half;
                bounds = new RectangleF(x, y, (float)(half * 2), (float)(half * 2));
                this.GetPrimaryPen().bxdv(bounds);
                if ((int)this.GetPrimaryPen().acpu() != 0 || this.bpie.bgxj() > 1.0)
                {
                    inset = (float)(this.bpie.bgxj() / 2.0 * Math.Sin(Math.PI / 4.0));
                    bounds.Inflate(-inset, -inset);
                }
                // Plus draws a vertical and a horizontal line through the centre of the possibly
                // shrunk box.
                this.bpie.aohy(bounds.Left + bounds.Width / 2f, bounds.Top, bounds.Left + bounds.Width / 2f, bounds.Bottom);
                this.bpie.aohy(bounds.Left, bounds.Top + bounds.Height / 2f, bounds.Right, bounds.Top + bounds.Height / 2f);
                break;
            case MarkerShape.Dash:
                // Example: size 12 gives a 6x3 dash; at y = 50 the top becomes 50 - (int)2.0 = 48.
                // The dash is not shifted horizontally.
                dashWidth = DrawingUtils.RoundToInt((double)(size / 2f));
                dashHeight = DrawingUtils.RoundToInt((double)(size / 4f));
                // Below a height of 2 the whole shifted coordinate is truncated; size 4 gives
                // height 1 and y = (int)(50 - 0.5 + 0.5) = 50.
                if (dashHeight < 2)
                    y = (int)(y - dashHeight / 2f + 0.5);
                else
                    y -= (int)(dashHeight / 2f + 0.5);
                this.GetPrimaryPen().bxdv(new RectangleF(x, y, (float)dashWidth, (float)dashHeight));
                this.bpie.aohy(new RectangleF(x, y, (float)dashWidth, (float)dashHeight));
                break;
            case MarkerShape.LongDash:
                // LongDash is as wide as size and a quarter of it tall, centred on both axes.
                dashWidth = DrawingUtils.RoundToInt((double)size);
                dashHeight = DrawingUtils.RoundToInt((double)(size / 4f));
                x -= dashWidth / 2f;
                y -= dashHeight / 2f;
                this.GetPrimaryPen().bxdv(new RectangleF(x, y, (float)dashWidth, (float)dashHeight));
                this.bpie.aohy(new RectangleF(x, y, (float)dashWidth, (float)dashHeight));
                break;
        }
        path.Dispose();
    }
}
