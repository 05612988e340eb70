/*
 * Builds the outline of a bent arrow inside a rectangle: one shaft running the full height along
 * one side, a bend across the top or bottom with outer and inner corners, and a second shaft
 * ending in a triangular head. CreatePath reads five adjust values from the render context's
 * frame, or uses defaults. It turns them into lengths scaled by the shorter side and traces one of
 * four mirrored orientations chosen by xau. ComputePoints applies the same proportions to a
 * Geometry's adjust values, read as plain fractions, to place five points on the first
 * orientation.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class RoundCornerRectangleShape : ShapeBase
{
    internal RoundCornerRectangleShape(RenderContext c, float e, float g, ShapeOptions2 i)
        : base(c, e, g, i)
    {
    }

    /// <summary>
    /// Returns a new closed path for rectangle c; each segment starts where the previous one ended,
    /// so the pieces form one continuous outline.
    /// </summary>
    internal override GraphicsPath CreatePath(RectangleF c)
    {
        float num;
        float num2 = c.X;
        num = c.Y;
        float width = c.Width;
        float height = c.Height;
        float num3;
        float num4 = 0f;
        float num5 = 0f;
        float num6 = 0f;
        float num7 = 0f;
        float num8;
        float num9;
        num3 = 0f;
        // All adjust lengths scale with the shorter side, so a 100 x 40 frame uses 40.
        float num10 = Math.Min(width, height);
        if (this.RenderContext2.GetFrame() != null)
        {
            // When at least five adjust values are present, they are read. Index 0 is the shaft
            // thickness, 1 the head half-width, 2 the head length, 3 the outer corner radius and 4
            // the head position.
            if (this.RenderContext2.GetFrame().buyr.Count > 4)
            {
                // Each value is a share of ShapeScale: an adjust value of a quarter of ShapeScale
                // on a 100 x 40 frame gives a thickness of 40 * 0.25 = 10.
                num4 = num10 * (Convert.ToSingle(this.RenderContext2.GetFrame().buyr[0]) / (float)this.ShapeScale);
                num5 = num10 * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[1]) / (float)this.ShapeScale;
                num6 = num10 * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[2]) / (float)this.ShapeScale;
                num7 = num10 * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[3]) / (float)this.ShapeScale;
                // Dividing by ShapeScale * width / height when taller than wide makes the head
                // position a share of the height in both branches: on a 40 x 100 frame, num10 is
                // 40 and three quarters of ShapeScale gives 40 * 0.75 * 100 / 40 = 75, which is
                // 0.75 of the height, just as a 100 x 40 frame gives 30, which is 0.75 of its
                // height.
                if (height > width)
                {
                    num3 = num10 * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[4]) / ((float)this.ShapeScale * width / height);
                }
                else
                {
                    num3 = num10 * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[4]) / (float)this.ShapeScale;
                }
            }
            else
            {
                // Fewer than five values leave all five lengths at their defaults rather than
                // mixing read and default values.
                num4 = num10 * (25000f / (float)this.ShapeScale);
                num5 = num10 * (25000f / (float)this.ShapeScale);
                num6 = num10 * (25000f / (float)this.ShapeScale);
                num7 = num10 * (42665f / (float)this.ShapeScale);
                if (height > width)
                {
                    num3 = num10 * (75000f / ((float)this.ShapeScale * (width / height)));
                }
                else
                {
                    num3 = num10 * (75000f / (float)this.ShapeScale);
                }
            }
        }
        else
        {
            // With no frame, the same defaults as for a short value list apply.
            num4 = num10 * (25000f / (float)this.ShapeScale);
            num5 = num10 * (25000f / (float)this.ShapeScale);
            num6 = num10 * (25000f / (float)this.ShapeScale);
            num7 = num10 * (42665f / (float)this.ShapeScale);
            if (height > width)
            {
                num3 = num10 * (75000f / ((float)this.ShapeScale * (width / height)));
            }
            else
            {
                num3 = num10 * (75000f / (float)this.ShapeScale);
            }
        }
        // A head half-width of exactly zero makes the shaft thickness a quarter of what
        // GetRightHandle().berj() returns and sets the head length to zero.
        if (num5 == 0f)
        {
            num4 = this.RenderContext2.GetRightHandle().berj() / 4f;
            num6 = 0f;
        }
        GraphicsPath graphicsPath = new GraphicsPath();
        // num8 is the gap on each side between the head's edge and the shaft it sits on: the head
        // spans 2 * num5 and the shaft num4, so a half-width of 10 and a thickness of 10 leave 5
        // on each side.
        num8 = num5 - num4 / 2f;
        // num11 is where the straight top or bottom edge ends and the outer arc toward the head
        // shaft begins; only orientations 1 and 2 use it.
        float num11 = num2 + (width - num7 - num8);
        // The inner radius is the outer radius minus the thickness, which keeps each inner arc
        // concentric with its outer arc. Radius 12 and thickness 10 give 2, while radius 8 gives
        // -6, which selects the branch with a square inner bend.
        num9 = num7 - num4;
        // A head position of zero forces the inner radius to zero, so a rounded outer bend then
        // takes the square-inner branch.
        if (num3 == 0f)
        {
            num9 = 0f;
        }
        // Value 1 puts the bend at the top with the head on the right pointing down, 2 mirrors
        // that top to bottom, 3 mirrors it both ways, and 4 mirrors it left to right; any other
        // value adds no segments. In each case, a positive radius with a positive inner radius
        // rounds both bends, a zero radius squares both, and a positive radius with a non-positive
        // inner radius rounds only the outer one; a negative radius matches none of these.
        switch (this.RenderContext2.xau)
        {
            case 1:
                if (num7 > 0f && num9 > 0f)
                {
                    // Outer top-left corner: a quarter circle from 180 to 270 degrees in a square
                    // of side 2 * num7 at the frame's corner.
                    graphicsPath.AddArc(num2, num, num7 * 2f, num7 * 2f, 180f, 90f);
                    graphicsPath.AddLine(num2 + num7, num, num11, num);
                    graphicsPath.AddArc(num11 - num7, num, 2f * num7, 2f * num7, 270f, 90f);
                    // Runs down the outer edge of the right shaft to the head base at num3 - num6,
                    // then out to the frame's right edge.
                    graphicsPath.AddLine(num2 + width - num8, num + num7, num2 + width - num8, num + (num3 - num6));
                    graphicsPath.AddLine(num2 + width - num8, num + (num3 - num6), num2 + width, num + (num3 - num6));
                    // The head's sides meet at the tip (right edge - num5, top + num3), midway
                    // across the head's span; the tip lies below the base, so the head points
                    // down.
                    graphicsPath.AddLine(num2 + width, num + (num3 - num6), num2 + width - num5, num + num3);
                    graphicsPath.AddLine(num2 + width - num5, num + num3, num2 + width - 2f * num5, num + (num3 - num6));
                    graphicsPath.AddLine(num2 + width - 2f * num5, num + (num3 - num6), num2 + width - 2f * num5 + num8, num + (num3 - num6));
                    // Goes back up the inner edge of the right shaft, stopping num4 + num9 below
                    // the top, where the inner arc begins.
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + (num3 - num6), num2 + width - 2f * num5 + num8, num + (num4 + num9));
                    // The inner arcs have radius num9 and share centres with the outer arcs;
                    // negative sweeps run them back toward the left, the direction the outline now
                    // travels.
                    graphicsPath.AddArc(num11 - num9, num + num4, 2f * num9, 2f * num9, 0f, -90f);
                    graphicsPath.AddArc(num2 + num4, num + num4, 2f * num9, 2f * num9, 270f, -90f);
                    // Inner arcs end at top + num7, since num4 + num9 equals num7. From there the
                    // path runs down the left shaft's inner edge to the bottom, across its
                    // thickness and back up the frame's left edge.
                    graphicsPath.AddLine(num2 + num4, num + num7, num2 + num4, num + height);
                    graphicsPath.AddLine(num2 + num4, num + height, num2, num + height);
                    graphicsPath.AddLine(num2, num + height, num2, num + num7);
                }
                else if (num7 == 0f)
                {
                    // Square corners: every segment is straight and the inner bend is the
                    // horizontal line num4 below the top.
                    graphicsPath.AddLine(num2, num, num2 + width - num8, num);
                    graphicsPath.AddLine(num2 + width - num8, num, num2 + width - num8, num + num3 - num6);
                    graphicsPath.AddLine(num2 + width - num8, num + num3 - num6, num2 + width, num + num3 - num6);
                    // num4 / 2 + num8 equals num5, so the tip lands at the same point as in the
                    // rounded branches.
                    graphicsPath.AddLine(num2 + width, num + num3 - num6, num2 + width - (num4 / 2f + num8), num + num3);
                    graphicsPath.AddLine(num2 + width - (num4 / 2f + num8), num + num3, num2 + width - 2f * num5, num + num3 - num6);
                    graphicsPath.AddLine(num2 + width - 2f * num5, num + num3 - num6, num2 + width - 2f * num5 + num8, num + num3 - num6);
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + num3 - num6, num2 + width - 2f * num5 + num8, num + num4);
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + num4, num2 + num4, num + num4);
                    graphicsPath.AddLine(num2 + num4, num + num4, num2 + num4, num + height);
                    graphicsPath.AddLine(num2 + num4, num + height, num2, num + height);
                    graphicsPath.AddLine(num2, num + height, num2, num);
                }
                else if (num7 > 0f && num9 <= 0f)
                {
                    // Rounded outer bend with a square inner one: the inner edges meet at a right
                    // angle num4 below the top instead of through arcs.
                    graphicsPath.AddArc(num2, num, num7 * 2f, num7 * 2f, 180f, 90f);
                    graphicsPath.AddLine(num2 + num7, num, num11, num);
                    graphicsPath.AddArc(num11 - num7, num, 2f * num7, 2f * num7, 270f, 90f);
                    graphicsPath.AddLine(num2 + width - num8, num + num7, num2 + width - num8, num + num3 - num6);
                    graphicsPath.AddLine(num2 + width - num8, num + num3 - num6, num2 + width, num + num3 - num6);
                    graphicsPath.AddLine(num2 + width, num + num3 - num6, num2 + width - num5, num + num3);
                    graphicsPath.AddLine(num2 + width - num5, num + num3, num2 + width - 2f * num5, num + num3 - num6);
                    graphicsPath.AddLine(num2 + width - 2f * num5, num + num3 - num6, num2 + width - 2f * num5 + num8, num + num3 - num6);
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + num3 - num6, num2 + width - 2f * num5 + num8, num + num4);
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + num4, num2 + num4, num + num4);
                    graphicsPath.AddLine(num2 + num4, num + num4, num2 + num4, num + height);
                    graphicsPath.AddLine(num2 + num4, num + height, num2, num + height);
                    graphicsPath.AddLine(num2, num + height, num2, num + num7);
                }
                break;
            case 2:
                if (num7 > 0f && num9 > 0f)
                {
                    // Same outline as orientation 1 with each y measured up from the bottom edge,
                    // so the arcs sit at the lower corners and their sweeps change sign.
                    graphicsPath.AddArc(num2, num + height - 2f * num7, num7 * 2f, num7 * 2f, 180f, -90f);
                    graphicsPath.AddLine(num2 + num7, num + height, num11, num + height);
                    graphicsPath.AddArc(num11 - num7, num + height - 2f * num7, 2f * num7, 2f * num7, 90f, -90f);
                    graphicsPath.AddLine(num2 + width - num8, num + height - num7, num2 + width - num8, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - num8, num + height - (num3 - num6), num2 + width, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width, num + height - (num3 - num6), num2 + width - num5, num + height - num3);
                    graphicsPath.AddLine(num2 + width - num5, num + height - num3, num2 + width - 2f * num5, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - 2f * num5, num + height - (num3 - num6), num2 + width - 2f * num5 + num8, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + height - (num3 - num6), num2 + width - 2f * num5 + num8, num + height - (num4 + num9));
                    // The inner arcs sit num4 above the bottom edge, mirroring those num4 below
                    // the top in orientation 1.
                    graphicsPath.AddArc(num11 - num9, num + height - num4 - 2f * num9, 2f * num9, 2f * num9, 0f, 90f);
                    graphicsPath.AddArc(num2 + num4, num + height - num4 - 2f * num9, 2f * num9, 2f * num9, 90f, 90f);
                    graphicsPath.AddLine(num2 + num4, num + height - num7, num2 + num4, num);
                    graphicsPath.AddLine(num2 + num4, num, num2, num);
                    graphicsPath.AddLine(num2, num, num2, num + height - num7);
                }
                else if (num7 == 0f)
                {
                    graphicsPath.AddLine(num2, num + height, num2 + width - num8, num + height);
                    // The tip at height - num3 lies above the head base at height - num3 + num6,
                    // so the head points up.
                    graphicsPath.AddLine(num2 + width - num8, num + height, num2 + width - num8, num + height - num3 + num6);
                    graphicsPath.AddLine(num2 + width - num8, num + height - num3 + num6, num2 + width, num + height - num3 + num6);
                    graphicsPath.AddLine(num2 + width, num + height - num3 + num6, num2 + width - (num4 / 2f + num8), num + height - num3);
                    graphicsPath.AddLine(num2 + width - (num4 / 2f + num8), num + height - num3, num2 + width - 2f * num5, num + height - num3 + num6);
                    graphicsPath.AddLine(num2 + width - 2f * num5, num + height - num3 + num6, num2 + width - 2f * num5 + num8, num + height - num3 + num6);
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + height - num3 + num6, num2 + width - 2f * num5 + num8, num + height - num4);
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + height - num4, num2 + num4, num + height - num4);
                    graphicsPath.AddLine(num2 + num4, num + height - num4, num2 + num4, num);
                    graphicsPath.AddLine(num2 + num4, num, num2, num);
                    graphicsPath.AddLine(num2, num, num2, num + height);
                }
                else if (num7 > 0f && num9 <= 0f)
                {
                    // Rounded outer bend with a square inner bend, num4 above the bottom edge.
                    graphicsPath.AddArc(num2, num + height - 2f * num7, num7 * 2f, num7 * 2f, 180f, -90f);
                    graphicsPath.AddLine(num2 + num7, num + height, num11, num + height);
                    graphicsPath.AddArc(num11 - num7, num + height - 2f * num7, 2f * num7, 2f * num7, 90f, -90f);
                    graphicsPath.AddLine(num2 + width - num8, num + height - num7, num2 + width - num8, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - num8, num + height - (num3 - num6), num2 + width, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width, num + height - (num3 - num6), num2 + width - num5, num + height - num3);
                    graphicsPath.AddLine(num2 + width - num5, num + height - num3, num2 + width - 2f * num5, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - 2f * num5, num + height - (num3 - num6), num2 + width - 2f * num5 + num8, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + height - (num3 - num6), num2 + width - 2f * num5 + num8, num + height - num4);
                    graphicsPath.AddLine(num2 + width - 2f * num5 + num8, num + height - num4, num2 + num4, num + height - num4);
                    graphicsPath.AddLine(num2 + num4, num + height - num4, num2 + num4, num);
                    graphicsPath.AddLine(num2 + num4, num, num2, num);
                    graphicsPath.AddLine(num2, num, num2, num + height - num7);
                }
                break;
            case 3:
                if (num7 > 0f && num9 > 0f)
                {
                    // Bend at the bottom and head on the left pointing up: the outer arcs fill the
                    // lower-right corner and, offset by num8, the lower-left corner, so they meet
                    // the left shaft's outer edge.
                    graphicsPath.AddArc(num2 + width - 2f * num7, num + height - 2f * num7, num7 * 2f, num7 * 2f, 0f, 90f);
                    graphicsPath.AddLine(num2 + width - num7, num + height, num2 + num8 + num7, num + height);
                    graphicsPath.AddArc(num2 + num8, num + height - 2f * num7, 2f * num7, 2f * num7, 90f, 90f);
                    // width - (width - num8) reduces to num8, so this is the outer edge of the
                    // left shaft; the other width - (width - ...) terms reduce the same way.
                    graphicsPath.AddLine(num2 + width - (width - num8), num + height - num7, num2 + width - (width - num8), num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - (width - num8), num + height - (num3 - num6), num2, num + height - (num3 - num6));
                    // The head spans from the left edge to x + 2 * num5, with its tip at x + num5.
                    graphicsPath.AddLine(num2, num + height - (num3 - num6), num2 + width - (width - num5), num + height - num3);
                    graphicsPath.AddLine(num2 + width - (width - num5), num + height - num3, num2 + width - (width - 2f * num5), num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - (width - 2f * num5), num + height - (num3 - num6), num2 + width - (width - 2f * num5 + num8), num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + width - (width - 2f * num5 + num8), num + height - (num3 - num6), num2 + width - (width - 2f * num5 + num8), num + height - (num4 + num9));
                    graphicsPath.AddArc(num2 + num4 + num8, num + height - num4 - 2f * num9, 2f * num9, 2f * num9, 180f, -90f);
                    // In this branch num7 - num4 equals num9, so the x is width - num4 - 2 * num9,
                    // which puts the arc against the inner edge of the tall right shaft.
                    graphicsPath.AddArc(num2 + width - num4 - 2f * (num7 - num4), num + height - num4 - 2f * num9, 2f * num9, 2f * num9, 90f, -90f);
                    // Runs up the tall right shaft's inner edge to the top, across its thickness
                    // and down the frame's right edge.
                    graphicsPath.AddLine(num2 + width - num4, num + height - num7, num2 + width - num4, num);
                    graphicsPath.AddLine(num2 + width - num4, num, num2 + width, num);
                    graphicsPath.AddLine(num2 + width, num, num2 + width, num + height - num7);
                }
                else if (num7 == 0f)
                {
                    // Square corners for this orientation; the tip x, num4 / 2 + num8, again
                    // equals num5.
                    graphicsPath.AddLine(num2 + width, num + height, num2 + num8, num + height);
                    graphicsPath.AddLine(num2 + num8, num + height, num2 + num8, num + height - num3 + num6);
                    graphicsPath.AddLine(num2 + num8, num + height - num3 + num6, num2, num + height - num3 + num6);
                    graphicsPath.AddLine(num2, num + height - num3 + num6, num2 + num4 / 2f + num8, num + height - num3);
                    graphicsPath.AddLine(num2 + num4 / 2f + num8, num + height - num3, num2 + 2f * num5, num + height - num3 + num6);
                    graphicsPath.AddLine(num2 + 2f * num5, num + height - num3 + num6, num2 + 2f * num5 - num8, num + height - num3 + num6);
                    graphicsPath.AddLine(num2 + 2f * num5 - num8, num + height - num3 + num6, num2 + 2f * num5 - num8, num + height - num4);
                    graphicsPath.AddLine(num2 + 2f * num5 - num8, num + height - num4, num2 + width - num4, num + height - num4);
                    graphicsPath.AddLine(num2 + width - num4, num + height - num4, num2 + width - num4, num);
                    graphicsPath.AddLine(num2 + width - num4, num, num2 + width, num);
                    graphicsPath.AddLine(num2 + width, num, num2 + width, num + height);
                }
                else if (num7 > 0f && num9 <= 0f)
                {
                    // Rounded outer bend with a square inner bend num4 above the bottom, with the
                    // head on the left.
                    graphicsPath.AddArc(num2 + width - 2f * num7, num + height - 2f * num7, num7 * 2f, num7 * 2f, 0f, 90f);
                    graphicsPath.AddLine(num2 + width - num7, num + height, num2 + num8 + num7, num + height);
                    graphicsPath.AddArc(num2 + num8, num + height - 2f * num7, 2f * num7, 2f * num7, 90f, 90f);
                    graphicsPath.AddLine(num2 + num8, num + height - num7, num2 + num8, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + num8, num + height - (num3 - num6), num2, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2, num + height - (num3 - num6), num2 + num5, num + height - num3);
                    graphicsPath.AddLine(num2 + num5, num + height - num3, num2 + 2f * num5, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + 2f * num5, num + height - (num3 - num6), num2 + 2f * num5 - num8, num + height - (num3 - num6));
                    graphicsPath.AddLine(num2 + 2f * num5 - num8, num + height - (num3 - num6), num2 + 2f * num5 - num8, num + height - num4);
                    graphicsPath.AddLine(num2 + 2f * num5 - num8, num + height - num4, num2 + width - num4, num + height - num4);
                    graphicsPath.AddLine(num2 + width - num4, num + height - num4, num2 + width - num4, num);
                    graphicsPath.AddLine(num2 + width - num4, num, num2 + width, num);
                    graphicsPath.AddLine(num2 + width, num, num2 + width, num + height - num7);
                }
                break;
            case 4:
                if (num7 > 0f && num9 > 0f)
                {
                    // Bend at the top and head on the left pointing down, which mirrors
                    // orientation 1 left to right; the outer arcs sit at the upper-right corner
                    // and at num8 from the left.
                    graphicsPath.AddArc(num2 + width - 2f * num7, num, num7 * 2f, num7 * 2f, 0f, -90f);
                    graphicsPath.AddLine(num2 + width - num7, num, num2 + num8 + num7, num);
                    graphicsPath.AddArc(num2 + num8, num, 2f * num7, 2f * num7, 270f, -90f);
                    graphicsPath.AddLine(num2 + width - (width - num8), num + num7, num2 + width - (width - num8), num + (num3 - num6));
                    graphicsPath.AddLine(num2 + width - (width - num8), num + (num3 - num6), num2, num + (num3 - num6));
                    graphicsPath.AddLine(num2, num + (num3 - num6), num2 + width - (width - num5), num + num3);
                    graphicsPath.AddLine(num2 + width - (width - num5), num + num3, num2 + width - (width - 2f * num5), num + (num3 - num6));
                    graphicsPath.AddLine(num2 + width - (width - 2f * num5), num + (num3 - num6), num2 + width - (width - 2f * num5 + num8), num + (num3 - num6));
                    graphicsPath.AddLine(num2 + width - (width - 2f * num5 + num8), num + (num3 - num6), num2 + width - (width - 2f * num5 + num8), num + (num4 + num9));
                    // Inner arcs of radius num9 start num4 below the top, concentric with the
                    // outer arcs.
                    graphicsPath.AddArc(num2 + num4 + num8, num + num4, 2f * num9, 2f * num9, 180f, 90f);
                    graphicsPath.AddArc(num2 + width - num4 - 2f * num9, num + num4, 2f * num9, 2f * num9, 270f, 90f);
                    graphicsPath.AddLine(num2 + width - num4, num + num7, num2 + width - num4, num + height);
                    graphicsPath.AddLine(num2 + width - num4, num + height, num2 + width, num + height);
                    graphicsPath.AddLine(num2 + width, num + height, num2 + width, num + num7);
                }
                else if (num7 == 0f)
                {
                    // Square corners: the inner bend is the line num4 below the top, from the left
                    // shaft's inner edge to the right shaft.
                    graphicsPath.AddLine(num2 + width, num, num2 + num8, num);
                    graphicsPath.AddLine(num2 + num8, num, num2 + num8, num + num3 - num6);
                    graphicsPath.AddLine(num2 + num8, num + num3 - num6, num2, num + num3 - num6);
                    graphicsPath.AddLine(num2, num + num3 - num6, num2 + num4 / 2f + num8, num + num3);
                    graphicsPath.AddLine(num2 + num4 / 2f + num8, num + num3, num2 + 2f * num5, num + num3 - num6);
                    graphicsPath.AddLine(num2 + 2f * num5, num + num3 - num6, num2 + 2f * num5 - num8, num + num3 - num6);
                    graphicsPath.AddLine(num2 + 2f * num5 - num8, num + num3 - num6, num2 + 2f * num5 - num8, num + num4);
                    graphicsPath.AddLine(num2 + 2f * num5 - num8, num + num4, num2 + width - num4, num + num4);
                    graphicsPath.AddLine(num2 + width - num4, num + num4, num2 + width - num4, num + height);
                    graphicsPath.AddLine(num2 + width - num4, num + height, num2 + width, num + height);
                    graphicsPath.AddLine(num2 + width, num + height, num2 + width, num);
                }
                else if (num7 > 0f && num9 <= 0f)
                {
                    // Rounded outer bend with a square inner bend, with the head on the left
                    // pointing down.
                    graphicsPath.AddArc(num2 + width - 2f * num7, num, num7 * 2f, num7 * 2f, 0f, -90f);
                    graphicsPath.AddLine(num2 + width - num7, num, num2 + num8 + num7, num);
                    graphicsPath.AddArc(num2 + num8, num, 2f * num7, 2f * num7, 270f, -90f);
                    graphicsPath.AddLine(num2 + num8, num + num7, num2 + num8, num + (num3 - num6));
                    graphicsPath.AddLine(num2 + num8, num + (num3 - num6), num2, num + (num3 - num6));
                    graphicsPath.AddLine(num2, num + (num3 - num6), num2 + num5, num + num3);
                    graphicsPath.AddLine(num2 + num5, num + num3, num2 + 2f * num5, num + (num3 - num6));
                    graphicsPath.AddLine(num2 + 2f * num5, num + (num3 - num6), num2 + 2f * num5 - num8, num + (num3 - num6));
                    graphicsPath.AddLine(num2 + 2f * num5 - num8, num + (num3 - num6), num2 + 2f * num5 - num8, num + num4);
                    graphicsPath.AddLine(num2 + 2f * num5 - num8, num + num4, num2 + width - num4, num + num4);
                    graphicsPath.AddLine(num2 + width - num4, num + num4, num2 + width - num4, num + height);
                    graphicsPath.AddLine(num2 + width - num4, num + height, num2 + width, num + height);
                    graphicsPath.AddLine(num2 + width, num + height, num2 + width, num + num7);
                }
                break;
        }
        // In every branch the last segment ends at the figure's first point, so closing only marks
        // the figure as closed.
        graphicsPath.CloseFigure();
        return graphicsPath;
    }

    /// <summary>
    /// Needs no render context: it uses the rectangle and, when there are at least five, the
    /// Geometry's adjust values. These are read directly as fractions of the shorter side, not
    /// divided by ShapeScale. Only indices 0, 1, 2 and 4 are read, so the corner radius plays no
    /// part.
    /// </summary>
    internal static PointF[] ComputePoints(RectangleF c, Geometry e)
    {
        PointF[] array;
        float x = c.X;
        float y = c.Y;
        float result = c.X + c.Width;
        float result2 = c.Y + c.Height;
        float width = c.Width;
        float height = c.Height;
        float num3 = Math.Min(width, height);
        float num4 = num3 * 0.25f;
        float num5 = num3 * 0.25f;
        float num6 = num3 * 0.25f;
        // As in CreatePath, the head position works out to 0.75 of the height either way; on a 40
        // x 100 rectangle, 30 / 0.4 = 75.
        float num7 = num3 * 0.75f / ((!(height > width)) ? 1f : (width / height));
        // A null Geometry, or one with four or fewer values, keeps the quarter and three-quarter
        // defaults.
        if (e != null && e.ShapeAdjustValues.Count > 4)
        {
            num4 = num3 * (float)e.ShapeAdjustValues[0].Value;
            num5 = num3 * (float)e.ShapeAdjustValues[1].Value;
            num6 = num3 * (float)e.ShapeAdjustValues[2].Value;
            num7 = num3 * (float)e.ShapeAdjustValues[4].Value / ((!(height > width)) ? 1f : (width / height));
        }
        // Same gap as num8 in CreatePath: half the difference between the head's width and the
        // shaft thickness.
        float num9 = num5 - num4 / 2f;
        array = new PointF[5];
        // Points 0 to 2 are the head's base corners and tip as orientation 1 of CreatePath traces
        // them; point 2 reuses point 0's y.
        array[0] = new PointF(result - 2f * num5, y + num7 - num6);
        array[1] = new PointF(result - num5, y + num7);
        array[2] = new PointF(result, array[0].Y);
        // Point 3 lies on the top edge halfway between the left edge and the outer edge of the
        // right shaft, and point 4 lies on the bottom edge in the middle of the left shaft.
        array[3] = new PointF(x + (width - num9) / 2f, y);
        array[4] = new PointF(x + num4 / 2f, result2);
        return array;
    }
}
