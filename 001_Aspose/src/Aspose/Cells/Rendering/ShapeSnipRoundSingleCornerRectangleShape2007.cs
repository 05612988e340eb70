/*
 * Builds the outline of a rectangle with one rounded corner and one corner cut off on a diagonal,
 * and the inset box its text is drawn in. GenerateRoundedGraph turns the shape's adjust values
 * into a corner radius and a cut length. LineDrawType 1 to 4 picks which pair of corners gets
 * them, and the edges are traced into a GraphicsPath. DrawText calls GetInnerRect on the shape's
 * OriginalRect, which repeats the same size calculation and shrinks the box by margins tied to
 * those corners before handing it to the base class. Both methods compute the sizes on their own,
 * so a change to one formula has to be made in both.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Summary description for ShapeSnipRoundSingleCornerRectangle.
	/// </summary>
	internal class ShapeSnipRoundSingleCornerRectangleShape2007 : BaseShape
    {
        /// <summary>
        /// Adds no state of its own; all arguments go straight to the BaseShape constructor.
        /// </summary>
        internal ShapeSnipRoundSingleCornerRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, (BaseShapeDrawing)shape)
        {
        }

        /// <summary>
        /// Returns a closed path for the given rectangle. Which sizes are nonzero picks the branch.
        /// Both nonzero gives one arc and one diagonal cut, only the second gives a five-point
        /// polygon with the cut alone, and only the first gives the arc alone. Both zero gives a
        /// plain rectangle. Without Geometry both sizes default to 16% of the shorter side. In each
        /// branch LineDrawType chooses the corner layout, and a value outside 1 to 4 adds no
        /// segment in the branches that draw per case.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // Radius of the rounded corner; the arc is drawn inside a square twice this size.
            float widthcornervalue = 0;
            // Length cut from each of the two sides that meet at the cut corner.
            float heightcornervalue = 0;
            // Side of the square the corner arc is inscribed in, set to twice the radius below.
            float xcorner = 0;
            // Corner points of the outline, filled per case; the branches with a single feature
            // use only the first five slots.
            PointF[] points = new PointF[6];

            GraphicsPath gp = new GraphicsPath();
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    // The first adjust value sizes the rounded corner and the second sizes the
                    // snipped one. Each is a share of the shorter side scaled by Proportion. E.g.
                    // a 200 x 100 rectangle whose first value is a quarter of Proportion gets a
                    // radius of 25. Both entries are read once the list holds two.
                    widthcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                    heightcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion);
                }
                else
                {
                    // With fewer than two adjust values both sizes stay 0, so the path falls
                    // through to the plain rectangle rather than to the 16% default used when
                    // Geometry is null.
                    widthcornervalue = 0;
                    heightcornervalue = 0;
                }

                // E.g. a radius of 25 gives a 50 x 50 square.
                xcorner = widthcornervalue * 2;
                SizeF cornerSize = new SizeF(xcorner, xcorner);
                // The square starts at the top-left corner; cases that round another corner move
                // its X or Y before the arc is added.
                RectangleF cornerArcRect = new RectangleF(rectangle.Location, cornerSize);
                // Both features present: the arc and the cut sit on two corners of the same side.
                if (widthcornervalue != 0 && heightcornervalue != 0)
                {
                    switch (_shape.LineDrawType)
                    {
                        // Rounded top-left, cut top-right. The arc sweeps clockwise from 180 to
                        // 270 degrees, left edge to top edge, and GraphicsPath joins its end to
                        // points[1] with a straight top edge. CloseFigure later draws the left
                        // edge from points[4] back to the arc start.
                        case 1:
                            points[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - heightcornervalue, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, heightcornervalue + rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                            gp.AddArc(cornerArcRect, 180, 90);
                            gp.AddLine(points[1], points[2]);
                            gp.AddLine(points[2], points[3]);
                            gp.AddLine(points[3], points[4]);

                            break;
                        // Cut bottom-right, rounded bottom-left. The path runs along the top and
                        // right edges, then the cut, then the arc from 90 to 180 degrees, bottom
                        // edge to left edge, after the square is moved down.
                        case 2:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - heightcornervalue);
                            points[3] = new PointF(rectangle.Right - heightcornervalue, rectangle.Bottom);
                            points[4] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                            gp.AddLine(points[0], points[1]);
                            gp.AddLine(points[1], points[2]);
                            gp.AddLine(points[2], points[3]);

                            // Puts the square's top at Bottom minus twice the radius, so the arc
                            // touches the bottom and left edges.
                            cornerArcRect.Y = rectangle.Bottom - xcorner;
                            gp.AddArc(cornerArcRect, 90, 90);

                            break;
                        // Rounded bottom-right, cut bottom-left. The top edge is added first, and
                        // the right edge appears when GraphicsPath joins points[1] to the start of
                        // the arc, which sweeps from 0 to 90 degrees. The cut and the left edge
                        // follow.
                        case 3:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                            points[3] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                            points[4] = new PointF(heightcornervalue + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - heightcornervalue);
                            gp.AddLine(points[0], points[1]);
                            // Moves the square into the bottom-right corner.
                            cornerArcRect.X = rectangle.Right - xcorner;
                            cornerArcRect.Y = rectangle.Bottom - xcorner;
                            gp.AddArc(cornerArcRect, 0, 90);
                            gp.AddLine(points[4], points[5]);
                            gp.AddLine(points[5], points[0]);

                            break;
                        // Rounded top-right, cut top-left. The arc sweeps from 270 to 360 degrees,
                        // top edge to right edge, and the path then continues down the right edge
                        // to points[3].
                        case 4:
                            points[0] = new PointF(heightcornervalue +rectangle.X, rectangle.Y);
                            points[1] =  new PointF(rectangle.Right-widthcornervalue, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, widthcornervalue);
                            points[3] = new PointF(rectangle.Right,rectangle.Bottom);
                            points[4] = new PointF(rectangle.X,rectangle.Bottom);
                            points[5] = new PointF(rectangle.X,heightcornervalue +rectangle.Y);
                            // Only X moves; the square keeps the rectangle's top.
                            cornerArcRect.X = rectangle.Right - xcorner;

                            gp.AddArc(cornerArcRect, 270, 90);
                            gp.AddLine(points[3], points[4]);
                            gp.AddLine(points[4], points[5]);
                            gp.AddLine(points[5], points[0]);

                            break;
                    }
                }
                else if (widthcornervalue == 0 && heightcornervalue != 0)
                {
                    switch (_shape.LineDrawType)
                    {
                        // Cut at the top-right, the same corner as in two-feature case 1.
                        case 1:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - heightcornervalue, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, heightcornervalue + rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);

                            break;
                        // Cut at the bottom-right.
                        case 2:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - heightcornervalue);
                            points[3] = new PointF(rectangle.Right - heightcornervalue, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            break;
                        // Cut at the bottom-left.
                        case 3:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[3] = new PointF(heightcornervalue + rectangle.X, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom - heightcornervalue);

                            break;
                        // Cut at the top-left.
                        case 4:
                            points[0] = new PointF(heightcornervalue + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[3] = new PointF(rectangle.X, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, heightcornervalue + rectangle.Y);
                            break;

                    }
                    // Shared by all four cases. For a LineDrawType outside 1 to 4 the points keep
                    // their default (0,0), so all five lines collapse to that point.
                    gp.AddLine(points[0], points[1]);
                    gp.AddLine(points[1], points[2]);
                    gp.AddLine(points[2], points[3]);
                    gp.AddLine(points[3], points[4]);
                    gp.AddLine(points[4], points[0]);

                }
                else if (widthcornervalue != 0 && heightcornervalue == 0)
                {
                    switch (_shape.LineDrawType)
                    {
                        // Rounded top-left; CloseFigure adds the left edge from the bottom-left
                        // corner up to the arc start.
                        case 1:
                            points[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[3] = new PointF(rectangle.X, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                            gp.AddArc(cornerArcRect, 180, 90);
                            gp.AddLine(points[1], points[2]);
                            gp.AddLine(points[2], points[3]);

                            break;
                        // Rounded bottom-left; the arc ends on the left edge and CloseFigure joins
                        // it back to the top-left corner.
                        case 2:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[3] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                            gp.AddLine(points[0], points[1]);
                            gp.AddLine(points[1], points[2]);

                            cornerArcRect.Y = rectangle.Bottom - xcorner;
                            gp.AddArc(cornerArcRect, 90, 90);

                            break;
                        // Rounded bottom-right; the right edge comes from GraphicsPath joining
                        // points[1] to the arc start.
                        case 3:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                            points[3] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);

                            gp.AddLine(points[0], points[1]);
                            cornerArcRect.X = rectangle.Right - xcorner;
                            cornerArcRect.Y = rectangle.Bottom - xcorner;
                            gp.AddArc(cornerArcRect, 0, 90);
                            gp.AddLine(points[3], points[4]);

                            break;
                        // Rounded top-right; the last line ends at the top-left corner, and
                        // CloseFigure joins it to the arc start.
                        case 4:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - widthcornervalue, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, widthcornervalue+ rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom); 
                            points[4] = new PointF(rectangle.X,rectangle.Bottom);
                            cornerArcRect.X = rectangle.Right - xcorner;

                            gp.AddArc(cornerArcRect, 270, 90);
                            gp.AddLine(points[3], points[4]);
                            gp.AddLine(points[4], points[0]);

                            break;

                    }

                }
                else 
                {
                    // Both sizes zero, which includes the case of fewer than two adjust values.
                    gp.AddRectangle(rectangle);
                }       

            }
            else
            {
                // No geometry: both features get 16% of the shorter side. E.g. a 200 x 100
                // rectangle gets a radius and cut of 16 and a 32 x 32 arc square.
                widthcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * 0.16f);
                heightcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * 0.16f);
                xcorner = widthcornervalue * 2;
                SizeF cornerSize = new SizeF(xcorner, xcorner);
                RectangleF cornerArcRect = new RectangleF(rectangle.Location, cornerSize);
                // Same four layouts as the two-feature branch above.
                switch (_shape.LineDrawType)
                {
                    case 1:
                        points[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                        points[1] = new PointF(rectangle.Right - heightcornervalue, rectangle.Y);
                        points[2] = new PointF(rectangle.Right, heightcornervalue + rectangle.Y);
                        points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                        points[4] = new PointF(rectangle.X, rectangle.Bottom);
                        points[5] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                        gp.AddArc(cornerArcRect, 180, 90);
                        gp.AddLine(points[1], points[2]);
                        gp.AddLine(points[2], points[3]);
                        gp.AddLine(points[3], points[4]);

                        break;
                    case 2:
                        points[0] = new PointF(rectangle.X, rectangle.Y);
                        points[1] = new PointF(rectangle.Right, rectangle.Y);
                        points[2] = new PointF(rectangle.Right, rectangle.Bottom - heightcornervalue);
                        points[3] = new PointF(rectangle.Right - heightcornervalue, rectangle.Bottom);
                        points[4] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                        points[5] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                        gp.AddLine(points[0], points[1]);
                        gp.AddLine(points[1], points[2]);
                        gp.AddLine(points[2], points[3]);

                        cornerArcRect.Y = rectangle.Bottom - xcorner;
                        gp.AddArc(cornerArcRect, 90, 90);

                        break;
                    case 3:
                        points[0] = new PointF(rectangle.X, rectangle.Y);
                        points[1] = new PointF(rectangle.Right, rectangle.Y);
                        points[2] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                        points[3] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                        points[4] = new PointF(heightcornervalue + rectangle.X, rectangle.Bottom);
                        points[5] = new PointF(rectangle.X, rectangle.Bottom - heightcornervalue);
                        gp.AddLine(points[0], points[1]);
                        cornerArcRect.X = rectangle.Right - xcorner;
                        cornerArcRect.Y = rectangle.Bottom - xcorner;
                        gp.AddArc(cornerArcRect, 0, 90);
                        gp.AddLine(points[4], points[5]);
                        gp.AddLine(points[5], points[0]);

                        break;
                    case 4:
                        points[0] = new PointF(heightcornervalue + rectangle.X, rectangle.Y);
                        points[1] = new PointF(rectangle.Right - widthcornervalue, rectangle.Y);
                        points[2] = new PointF(rectangle.Right, widthcornervalue + rectangle.Y);
                        points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                        points[4] = new PointF(rectangle.X, rectangle.Bottom);
                        points[5] = new PointF(rectangle.X, heightcornervalue + rectangle.Y);
                        cornerArcRect.X = rectangle.Right - xcorner;

                        gp.AddArc(cornerArcRect, 270, 90);
                        gp.AddLine(points[3], points[4]);
                        gp.AddLine(points[4], points[5]);
                        gp.AddLine(points[5], points[0]);

                        break;
                }
            }
            // Closes whichever figure the branch built; in the cases that start with the arc, this
            // draws the last straight edge back to the arc start.
            gp.CloseFigure();
            return gp;

        }

        /// <summary>
        /// Text goes in the inset box computed from OriginalRect, not from the rectangle passed to
        /// GenerateRoundedGraph.
        /// </summary>
        internal override void DrawText()
        {
            RectangleF rect = GetInnerRect(_shape.OriginalRect);
            base.DrawText(rect);
        }

        /// <summary>
        /// Repeats the corner-size calculation of GenerateRoundedGraph on the given rectangle and
        /// removes margins from the sides next to the two corners. Returns the rectangle unchanged
        /// when neither size is positive. Otherwise it returns a copy trimmed on the sides
        /// LineDrawType picks, and untrimmed for a LineDrawType outside 1 to 4.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float widthcornervalue = 0;
            float heightcornervalue = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    // Same formula as the outline. The Count > 1 guard means a single adjust value
                    // leaves the box unchanged.
                    widthcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                    heightcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion);

                }
                else
                {
                    widthcornervalue = 0;
                    heightcornervalue = 0;
                }
            }
            else
            {
                // No geometry: both sizes default to 16% of the shorter side, as in the outline.
                widthcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * 0.16f);
                heightcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * 0.16f);
            }
            // Both sizes 0 or negative means no inset; one positive size is enough to reach the
            // margin code.
            if (widthcornervalue <= 0 && heightcornervalue <= 0)
            {
                return rectangle;
            }
            else
            {
                RectangleF rect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                // The inset from the first size is a third of it and from the second size half of
                // it. E.g. default sizes of 16 give r1 = 5.33 and r2 = 8.
                float r1 = widthcornervalue / 3;
                float r2 = heightcornervalue / 2;
                float lMargin = 0;
                float tMargin = 0;
                float rMargin = 0;
                float bMargin = 0;

                switch (_shape.LineDrawType)
                {
                    // Rounded top-left and cut top-right, so the top takes the larger inset. E.g.
                    // with r1 = 5.33 and r2 = 8 the margins are top 8, right 5.33 and left 8.
                    case 1:
                        tMargin = r1 > r2 ? r1 : r2;
                        rMargin = r1;
                        lMargin = r2;
                        break;
                    // Both corners sit on the bottom, so the bottom takes the larger inset.
                    case 2:
                        rMargin = r1;
                        bMargin = r1 > r2 ? r1 : r2;
                        lMargin = r2;

                        break;
                    case 3:
                        lMargin = r1;
                        bMargin = r1 > r2 ? r1 : r2;
                        rMargin = r2;
                        break;
                    // Top corners again, with the left and right insets swapped relative to case
                    // 1.
                    case 4:
                        tMargin = r1 > r2 ? r1 : r2;
                        lMargin = r1;
                        rMargin = r2;
                        break;
                }
                // Shifts the origin by the left margin and removes both side margins from the
                // width, then does the same vertically. E.g. the case-1 numbers above on a 200 x
                // 100 box give X + 8, width 186.67, Y + 8 and height 92.
                rect.X += lMargin;
                rect.Width -= lMargin;
                rect.Width -= rMargin;

                rect.Y += tMargin;
                rect.Height -= tMargin;
                rect.Height -= bMargin;

                return rect;
            }
        }

    }
}
