/*
 * Paints a framed shape from five GDI+ paths built by BuildPath: part 0 is the main outline and
 * parts 1 to 4 are the rounded pieces near its ends. Paint fills the parts with brushes from the
 * left handle, parts 2 and 4 with gradient brushes, and strokes all five with one pen from the
 * right handle. It then disposes every path, brush and pen and lets the base class paint the
 * content. BuildPath scales the rounded pieces from the frame's first entry or a default, and
 * Orientation mirrors the same geometry into four layouts.
 */
using System;
using System.Drawing;

internal sealed class ShapeBorderPainter : ShapeBase
{
    internal ShapeBorderPainter(RenderContext context, float originX, float originY, ShapeRenderer2 shape) : base(context, originX, originY, shape)
    { }

    /// <summary>
    /// Every path and brush is created before anything is drawn, so fills and outlines share the
    /// same geometry; each drawing step is skipped when its handle is empty, but disposal always
    /// runs.
    /// </summary>
    internal override void Paint()
    {
        float left = RenderContext2.GetLeft();
        float top = RenderContext2.GetTop();
        float width = RenderContext2.GetWidth();
        float height = RenderContext2.GetHeight();

        LinePen outlinePen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());

        System.Drawing.Drawing2D.GraphicsPath path1 = BuildPath(left, top, width, height, 0);
        Brush brush1;

        // Each brush is made from its own path; brush3 and brush5 come from GetGradientFillBrush
        // with the same extra arguments, which makes parts 2 and 4 the shaded pieces.
        brush1 = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path1);
        System.Drawing.Drawing2D.GraphicsPath path2 = BuildPath(left, top, width, height, 1);
        Brush brush2;
        brush2 = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path2);
        System.Drawing.Drawing2D.GraphicsPath path3 = BuildPath(left, top, width, height, 2);

        Brush brush3;
        brush3 = BrushFactory2.GetGradientFillBrush(RenderContext2.GetLeftHandle(), path3, 0.8f, 0);

        System.Drawing.Drawing2D.GraphicsPath path4 = BuildPath(left, top, width, height, 3);
        Brush brush4;
        brush4 = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path4);
        System.Drawing.Drawing2D.GraphicsPath path5 = BuildPath(left, top, width, height, 4);

        Brush brush5;

        brush5 = BrushFactory2.GetGradientFillBrush(RenderContext2.GetLeftHandle(), path5, 0.8f, 0);
        // Part 3 is filled before part 2, so the gradient parts 2 and 4 are painted over part 3
        // where they overlap.
        if (!RenderContext2.GetLeftHandle().IsEmpty)
        {
            GraphicsCanvas.FillPath(brush1, path1);
            GraphicsCanvas.FillPath(brush2, path2);

            GraphicsCanvas.FillPath(brush4, path4);
            GraphicsCanvas.FillPath(brush3, path3);
            GraphicsCanvas.FillPath(brush5, path5);
        }
        // Outlines are stroked after all fills so no fill covers an edge.
        if (!RenderContext2.GetRightHandle().IsEmpty)
        {
            GraphicsCanvas.DrawPath(outlinePen, path1);
            GraphicsCanvas.DrawPath(outlinePen, path2);
            GraphicsCanvas.DrawPath(outlinePen, path3);
            GraphicsCanvas.DrawPath(outlinePen, path4);
            GraphicsCanvas.DrawPath(outlinePen, path5);

        }
        path1.Dispose();
        path2.Dispose();
        path3.Dispose();
        path4.Dispose();
        path5.Dispose();
        // Brushes are disposed with null checks; the paths and pen are disposed directly.
        brush1?.Dispose();
        brush2?.Dispose();
        brush3?.Dispose();
        brush4?.Dispose();
        brush5?.Dispose();
        outlinePen.Dispose();
        // The base content is painted last, above the finished border.
        base.PaintContent();
    }

    /// <summary>
    /// Returns a new path for one part (0 the main outline, 1 to 3 the pieces below, any other
    /// value the closed piece in the final branch) in the layout chosen by
    /// RenderContext2.Orientation; an orientation outside 1 to 4 matches no case and yields an
    /// empty path. The caller disposes the result.
    /// </summary>
    private System.Drawing.Drawing2D.GraphicsPath BuildPath(float left, float top, float width, float height, int part)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        float size = 0;
        // The unit size is the entry value times the shorter side divided by ShapeScale: for a 300
        // by 100 shape the 100 is used; with no frame entries the value 2588 is used instead.
        if (RenderContext2.GetFrame().Entries.Count > 0)
            size = Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Entries[0]).GetRow()) * (RenderContext2.GetWidth() > RenderContext2.GetHeight() ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale;
        else
            size = 2588 * (RenderContext2.GetWidth() > RenderContext2.GetHeight() ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale;

        // w is both the diameter of the outer arcs and the inset of the body from the edges; half
        // and quarter multiples of it place the smaller inner arcs.
        float w = size;
        // Arc angles are in degrees, measured clockwise from the positive x axis as GDI+ does with
        // y pointing down; a negative sweep runs counter-clockwise.
        switch (RenderContext2.Orientation)
        {
            case 1:
                // Main outline for orientation 1: starts at the top-right arc, runs left along top
                // + w, turns down around the left arc and its inner loop, returns along top +
                // height - w, and climbs the right edge.
                if (part == 0)
                {
                    path.AddArc(left + width - w, top, w, w, 0, 90);
                    path.AddLine(left + width - w / 2, top + w, left + w / 2, top + w);
                    path.AddArc(left, top + w, w, w, 270, -180);
                    path.AddLine(left + w / 2, top + 2 * w, left + w / 2, top + 1.5f * w);
                    path.AddArc(left + 0.5f * w, top + 1.25f * w, w / 2, w / 2, 180f, 180f);

                    path.AddLine(left + (float)w, top + height - w, left + width - w / 2, top + height - w);
                    path.AddArc(left + width - (float)w, top + height - 2 * w, w, w, 90, -90);
                    path.AddLine(left + width, top + height - 1.5f * w, left + width, top + w / 2);
                }
                else if (part == 1)
                {

                    path.AddArc(left + width - (float)w, top + .25f * w, w / 2, w / 2, 180f, -180f);
                    // StartFigure keeps the three lines below from being joined to the end of the
                    // arc by a connecting segment.
                    path.StartFigure();
                    path.AddLine(left + width - w / 2, top + w / 2, left + width - w / 2, top + w);
                    path.AddLine(left + width - w / 2, top + w, left + width - w, top + w);
                    path.AddLine(left + width - w, top + w, left + width - w, top + w / 2);
                }
                else if (part == 2)
                {
                    // Part 2 traces the small half arc and the larger 270-degree arc of the same
                    // corner, then starts a separate figure for one line.
                    path.AddArc(left + width - (float)w, top + .25f * w, w / 2, w / 2, 0f, 180f);
                    path.AddArc(left + width - (float)w, top, w, w, 180, 270);
                    path.StartFigure();
                    path.AddLine(left + width - w / 2, top + w, left + width - w / 2, top + w / 2);

                }
                else if (part == 3)
                {
                    // Part 3 is the strip along the left between the two arcs, ending with a
                    // separate half arc for the upper one.
                    path.AddLine(left + w, top + 1.5f * w, left + w, top + height - w / 2);
                    path.AddArc(left, top + height - (float)w, w, w, 0, 180);
                    path.AddLine(left, top + height - w / 2, left, top + 1.5f * w);
                    path.StartFigure();
                    path.AddArc(left, top + w, w, w, 180, -180);
                }
                else
                {
                    // Any part value above 3 builds this piece: a small arc and a quarter arc.
                    path.AddArc(left + 0.5f * w, top + 1.25f * w, w / 2, w / 2, 180f, 180f);
                    path.AddArc(left, top + w, w, w, 0, 90);
                    // CloseFigure joins the end of the second arc back to the start of the first,
                    // so the piece fills as a closed shape.
                    path.CloseFigure();
                }
                break;
            // Orientation 2 is orientation 1 mirrored top to bottom: each y offset d from the top
            // becomes top + height - d, and arc angles and sweeps change sign.
            case 2:
                if (part == 0)
                {
                    path.AddArc(left + width - (float)w, top + height - (float)w, w, w, 0, -90);
                    path.AddLine(left + width - w / 2, top + height - w, left + w / 2, top + height - w);
                    path.AddArc(left, top + height - 2 * w, w, w, 90, 180);
                    path.AddLine(left + w / 2, top + height - 2 * w, left + w / 2, top + height - 1.5f * w);
                    path.AddArc(left + 0.5f * w, top + height - 1.75f * w, w / 2, w / 2, 180f, -180f);
                    path.AddLine(left + w, top + w, left + width - w / 2, top + w);
                    path.AddArc(left + width - w, top + w, w, w, 270, 90);
                    path.AddLine(left + width, top + 1.5f * w, left + width, top + height - w / 2);
                }
                else if (part == 1)
                {
                    path.AddArc(left + width - (float)w, top + height - .75f * w, w / 2, w / 2, 180f, 180f);
                    path.StartFigure();
                    path.AddLine(left + width - w / 2, top + height - w / 2, left + width - w / 2, top + height - w);
                    path.AddLine(left + width - w / 2, top + height - w, left + width - w, top + height - w);
                    path.AddLine(left + width - w, top + height - w, left + width - w, top + height - w / 2);
                }
                else if (part == 2)
                {
                    path.AddArc(left + width - (float)w, top + height - .75f * w, w / 2, w / 2, 0, -180);
                    path.AddArc(left + width - (float)w, top + height - (float)w, w, w, 180, -270);
                    path.AddLine(left + width - w / 2, top + height - w, left + width - w / 2, top + height - w / 2);
                }
                else if (part == 3)
                {
                    path.AddLine(left, top + height - 1.5f * w, left, top + w / 2);
                    path.AddArc(left, top, w, w, 180, 180);
                    path.AddLine(left + w, top + w / 2, left + w, top + height - 1.5f * w);
                    path.StartFigure();
                    path.AddArc(left, top + height - 2 * w, w, w, 0, -180);
                }
                else
                {
                    path.AddArc(left + 0.5f * w, top + height - 1.75f * w, w / 2, w / 2, 180f, -180f);
                    path.AddArc(left, top + height - 2 * w, w, w, 0, -90);
                    path.CloseFigure();
                }
                break;
            // Orientation 4 mirrors orientation 1 left to right: x offsets are measured from the
            // right edge, and each angle a becomes 180 - a with the sweep negated.
            case 4:
                if (part == 0)
                {
                    path.AddArc(left, top, w, w, 180, -90);
                    path.AddLine(left + w / 2, top + w, left + width - w / 2, top + w);
                    path.AddArc(left + width - (float)w, top + w, w, w, 270f, 180f);
                    path.AddLine(left + width - w / 2, top + 2 * w, left + width - w / 2, top + 1.5f * w);
                    path.AddArc(left + width - (float)w, top + 1.25f * w, w / 2, w / 2, 0f, -180f);
                    path.AddLine(left + width - w, top + height - w, left + w / 2, top + height - w);
                    path.AddArc(left, top + height - 2 * w, w, w, 90, 90f);
                    path.AddLine(left, top + height - 1.5f * w, left, top + w / 2);
                }
                else if (part == 1)
                {
                    path.AddArc(left + 0.5f * w, top + .25f * w, w / 2, w / 2, 180f, -180f);
                    path.StartFigure();
                    path.AddLine(left + w, top + w / 2, left + w, top + w);
                    path.AddLine(left + w, top + w, left + w / 2, top + w);
                    path.AddLine(left + w / 2, top + w, left + w / 2, top + w / 2);
                }
                else if (part == 2)
                {
                    path.AddArc(left + w / 2, top + .25f * w, w / 2, w / 2, 180f, -180f);
                    path.AddArc(left, top, w, w, 0, -270);
                }
                else if (part == 3)
                {
                    path.AddLine(left + width, top + 1.5f * w, left + width, top + height - w / 2);
                    path.AddArc(left + width - (float)w, top + height - w, (float)w, (float)w, 0, 180);
                    path.AddLine(left + width - w, top + height - w / 2, left + width - w, top + 1.5f * w);
                    path.StartFigure();
                    path.AddArc(left + width - (float)w, top + w, w, w, 180, -180);

                }
                else
                {
                    path.AddArc(left + width - (float)w, top + 1.25f * w, w / 2, w / 2, 0f, -180f);
                    path.AddArc(left + width - (float)w, top + w, w, w, 180, -90);
                    path.CloseFigure();
                }
                break;
            // Orientation 3 mirrors orientation 1 both ways, combining the reflections of
            // orientations 2 and 4.
            case 3:
                if (part == 0)
                {
                    path.AddArc(left, top + height - w, w, w, 180, 90);
                    path.AddLine(left + w / 2, top + height - w, left + width - w / 2, top + height - w);
                    path.AddArc(left + width - w, top + height - 2 * w, w, w, 90, -180);
                    path.AddLine(left + width - w / 2, top + height - 2 * w, left + width - w / 2, top + height - 1.5f * w);
                    path.AddArc(left + width - (float)w, top + height - 1.75f * w, w / 2, w / 2, 0f, 180f);
                    path.AddLine(left + width - w, top + w, left + w / 2, top + w);
                    path.AddArc(left, top + w, w, w, 270, -90);
                    path.AddLine(left, top + 1.5f * w, left, top + height - w / 2);
                }
                else if (part == 1)
                {
                    path.AddArc(left + 0.5f * w, top + height - .75f * w, w / 2, w / 2, 180f, 180f);
                    path.StartFigure();
                    path.AddLine(left + w, top + height - w / 2, left + w, top + height - w);
                    path.AddLine(left + w, top + height - w, left + w / 2, top + height - w);
                    path.AddLine(left + w / 2, top + height - w, left + w / 2, top + height - w / 2);
                }
                else if (part == 2)
                {
                    path.AddArc(left + w / 2, top + height - .75f * w, w / 2, w / 2, 180f, 180f);
                    path.AddArc(left, top + height - w, w, w, 0, 270);
                }
                else if (part == 3)
                {
                    path.AddLine(left + width, top + height - 1.5f * w, left + width, top + w / 2);
                    path.AddArc(left + width - (float)w, top, w, w, 0, -180);
                    path.AddLine(left + width - w, top + w / 2, left + width - w, top + height - (float)(1.5) * w);
                    path.StartFigure();
                    path.AddArc(left + width - (float)w, top + height - 2 * w, w, w, 180, 180);

                }
                else
                {
                    path.AddArc(left + width - (float)w, top + height - 1.75f * w, w / 2, w / 2, 0f, 180f);
                    path.AddArc(left + width - (float)w, top + height - 2 * w, w, w, 180, 90);
                    path.CloseFigure();

                }
                break;
        }
        return path;
    }
}
