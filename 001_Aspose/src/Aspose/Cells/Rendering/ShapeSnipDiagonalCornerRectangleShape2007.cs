/*
 * Builds the outline of a rectangle whose corners are snipped off along two diagonals, and the
 * inset rectangle its text is drawn in. Two snip lengths come from the shorter side and the first
 * two adjust values: one length cuts the top-left and bottom-right corners, and the other cuts the
 * top-right and bottom-left. For LineDrawType 1 and 3, firstSnip takes the top-left/bottom-right
 * pair; for 2 and 4 the pairs swap. Depending on which snips are nonzero, the outline is a
 * hexagon, an octagon or a plain rectangle. DrawText passes GetInnerRect's result, computed from
 * OriginalRect, to the base text drawing.
 */
using Aspose.Cells;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeSnipDiagonalCornerRectangleShape2007 : BaseShape
    {
        internal ShapeSnipDiagonalCornerRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Each snip is the shorter side times its adjust value, divided by Proportion. Geometry
        /// with no adjust values leaves both snips zero and gives a plain rectangle. Without
        /// geometry, the method falls through to the default outline at the end. Both adjust values
        /// are read only when the list holds at least two entries.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // Both snips stay zero unless two adjust values are present, or unless the no-geometry
            // default sets secondSnip.
            float firstSnip = 0f;
            float secondSnip = 0f;
            GraphicsPath path = new GraphicsPath();
            // Six corners for an outline with one diagonal pair cut; EPoint holds the eight
            // corners used when both pairs are cut.
            PointF[] points = new PointF[6];
            PointF[] EPoint = new PointF[8];
            GraphicsPath result;
            if (this._shape.Geometry != null)
            {
                // A list with a single adjust value is treated like an empty one, so neither snip
                // is computed from it.
                if (this._shape.Geometry.AdjustValues.Count > 1)
                {
                    firstSnip = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) / ShapeSnipDiagonalCornerRectangleShape2007.Proportion;
                    secondSnip = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(this._shape.Geometry.AdjustValues[1]) / ShapeSnipDiagonalCornerRectangleShape2007.Proportion;
                }
                else
                {
                    firstSnip = 0f;
                    secondSnip = 0f;
                }
                // The branches compare against exactly zero, so a negative snip counts as present,
                // and its points move out past the rectangle's edges.
                if (firstSnip != 0f && secondSnip == 0f)
                {
                    // firstSnip only: cases 1 and 3 cut the top-left and bottom-right, and cases 2
                    // and 4 cut the top-right and bottom-left. For example, firstSnip 12 on a 100
                    // by 60 box at (0,0) in case 1 gives (12,0), (100,0), (100,48), (88,60),
                    // (0,60), (0,12).
                    switch (this._shape.LineDrawType)
                    {
                        case 1:
                            points[0] = new PointF(firstSnip + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - firstSnip);
                            points[3] = new PointF(rectangle.Right - firstSnip, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Y + firstSnip);
                            break;
                        case 2:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - firstSnip, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Y + firstSnip);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X + firstSnip, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - firstSnip);
                            break;
                        case 3:
                            points[0] = new PointF(firstSnip + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - firstSnip);
                            points[3] = new PointF(rectangle.Right - firstSnip, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Y + firstSnip);
                            break;
                        case 4:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - firstSnip, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Y + firstSnip);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(firstSnip + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - firstSnip);
                            break;
                    }
                    // The six edges run clockwise on screen from the top edge, and the last
                    // returns to points[0], so CloseFigure adds no further span.
                    path.AddLine(points[0], points[1]);
                    path.AddLine(points[1], points[2]);
                    path.AddLine(points[2], points[3]);
                    path.AddLine(points[3], points[4]);
                    path.AddLine(points[4], points[5]);
                    path.AddLine(points[5], points[0]);
                }
                else if (firstSnip == 0f && secondSnip != 0f)
                {
                    // secondSnip only: the diagonals swap compared with the firstSnip branch.
                    // Cases 1 and 3 cut the top-right and bottom-left, and cases 2 and 4 cut the
                    // top-left and bottom-right.
                    switch (this._shape.LineDrawType)
                    {
                        case 1:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - secondSnip, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, secondSnip + rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(secondSnip + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - secondSnip);
                            break;
                        case 2:
                            points[0] = new PointF(secondSnip + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - secondSnip);
                            points[3] = new PointF(rectangle.Right - secondSnip, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, secondSnip + rectangle.Y);
                            break;
                        case 3:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - secondSnip, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, secondSnip + rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(secondSnip + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - secondSnip);
                            break;
                        case 4:
                            points[0] = new PointF(secondSnip + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - secondSnip);
                            points[3] = new PointF(rectangle.Right - secondSnip, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, secondSnip + rectangle.Y);
                            break;
                    }
                    // Same six-edge clockwise walk as in the firstSnip-only branch.
                    path.AddLine(points[0], points[1]);
                    path.AddLine(points[1], points[2]);
                    path.AddLine(points[2], points[3]);
                    path.AddLine(points[3], points[4]);
                    path.AddLine(points[4], points[5]);
                    path.AddLine(points[5], points[0]);
                }
                else if (firstSnip != 0f && secondSnip != 0f)
                {
                    // Both snips: all four corners are cut. In cases 1 and 3, the top-left and
                    // bottom-right take firstSnip and the other two take secondSnip; cases 2 and 4
                    // swap them. For example, firstSnip 12 and secondSnip 8 on a 100 by 60 box at
                    // (0,0) in case 1 give a top edge from (12,0) to (92,0) and a right edge from
                    // (100,8) to (100,48).
                    switch (this._shape.LineDrawType)
                    {
                        case 1:
                            EPoint[0] = new PointF(firstSnip + rectangle.X, rectangle.Y);
                            EPoint[1] = new PointF(rectangle.Right - secondSnip, rectangle.Y);
                            EPoint[2] = new PointF(rectangle.Right, secondSnip + rectangle.Y);
                            EPoint[3] = new PointF(rectangle.Right, rectangle.Bottom - firstSnip);
                            EPoint[4] = new PointF(rectangle.Right - firstSnip, rectangle.Bottom);
                            EPoint[5] = new PointF(secondSnip + rectangle.X, rectangle.Bottom);
                            EPoint[6] = new PointF(rectangle.X, rectangle.Bottom - secondSnip);
                            EPoint[7] = new PointF(rectangle.X, firstSnip + rectangle.Y);
                            break;
                        case 2:
                            EPoint[0] = new PointF(secondSnip + rectangle.X, rectangle.Y);
                            EPoint[1] = new PointF(rectangle.Right - firstSnip, rectangle.Y);
                            EPoint[2] = new PointF(rectangle.Right, firstSnip + rectangle.Y);
                            EPoint[3] = new PointF(rectangle.Right, rectangle.Bottom - secondSnip);
                            EPoint[4] = new PointF(rectangle.Right - secondSnip, rectangle.Bottom);
                            EPoint[5] = new PointF(firstSnip + rectangle.X, rectangle.Bottom);
                            EPoint[6] = new PointF(rectangle.X, rectangle.Bottom - firstSnip);
                            EPoint[7] = new PointF(rectangle.X, secondSnip + rectangle.Y);
                            break;
                        case 3:
                            EPoint[0] = new PointF(firstSnip + rectangle.X, rectangle.Y);
                            EPoint[1] = new PointF(rectangle.Right - secondSnip, rectangle.Y);
                            EPoint[2] = new PointF(rectangle.Right, secondSnip + rectangle.Y);
                            EPoint[3] = new PointF(rectangle.Right, rectangle.Bottom - firstSnip);
                            EPoint[4] = new PointF(rectangle.Right - firstSnip, rectangle.Bottom);
                            EPoint[5] = new PointF(secondSnip + rectangle.X, rectangle.Bottom);
                            EPoint[6] = new PointF(rectangle.X, rectangle.Bottom - secondSnip);
                            EPoint[7] = new PointF(rectangle.X, firstSnip + rectangle.Y);
                            break;
                        case 4:
                            EPoint[0] = new PointF(secondSnip + rectangle.X, rectangle.Y);
                            EPoint[1] = new PointF(rectangle.Right - firstSnip, rectangle.Y);
                            EPoint[2] = new PointF(rectangle.Right, firstSnip + rectangle.Y);
                            EPoint[3] = new PointF(rectangle.Right, rectangle.Bottom - secondSnip);
                            EPoint[4] = new PointF(rectangle.Right - secondSnip, rectangle.Bottom);
                            EPoint[5] = new PointF(firstSnip + rectangle.X, rectangle.Bottom);
                            EPoint[6] = new PointF(rectangle.X, rectangle.Bottom - firstSnip);
                            EPoint[7] = new PointF(rectangle.X, secondSnip + rectangle.Y);
                            break;
                    }
                    // The eight edges run clockwise from the top edge and end back at EPoint[0],
                    // closing the octagon.
                    path.AddLine(EPoint[0], EPoint[1]);
                    path.AddLine(EPoint[1], EPoint[2]);
                    path.AddLine(EPoint[2], EPoint[3]);
                    path.AddLine(EPoint[3], EPoint[4]);
                    path.AddLine(EPoint[4], EPoint[5]);
                    path.AddLine(EPoint[5], EPoint[6]);
                    path.AddLine(EPoint[6], EPoint[7]);
                    path.AddLine(EPoint[7], EPoint[0]);
                }
                else if (firstSnip == 0f && secondSnip == 0f)
                {
                    // Reached when both snips are exactly zero, including the single-adjust-value
                    // case; the bounding rectangle becomes the whole figure.
                    path.AddRectangle(rectangle);
                }
                path.CloseFigure();
                result = path;
                return result;
            }
            // No-geometry default: only the secondSnip diagonal is cut, by 0.16 of the shorter
            // side. A 100 by 60 box gives 9.6, so in case 1 the top edge runs from (0,0) to
            // (90.4,0). The cases match the secondSnip-only switch above point for point.
            secondSnip = Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
            switch (this._shape.LineDrawType)
            {
                case 1:
                    points[0] = new PointF(rectangle.X, rectangle.Y);
                    points[1] = new PointF(rectangle.Right - secondSnip, rectangle.Y);
                    points[2] = new PointF(rectangle.Right, secondSnip + rectangle.Y);
                    points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                    points[4] = new PointF(secondSnip + rectangle.X, rectangle.Bottom);
                    points[5] = new PointF(rectangle.X, rectangle.Bottom - secondSnip);
                    break;
                case 2:
                    points[0] = new PointF(secondSnip + rectangle.X, rectangle.Y);
                    points[1] = new PointF(rectangle.Right, rectangle.Y);
                    points[2] = new PointF(rectangle.Right, rectangle.Bottom - secondSnip);
                    points[3] = new PointF(rectangle.Right - secondSnip, rectangle.Bottom);
                    points[4] = new PointF(rectangle.X, rectangle.Bottom);
                    points[5] = new PointF(rectangle.X, secondSnip + rectangle.Y);
                    break;
                case 3:
                    points[0] = new PointF(rectangle.X, rectangle.Y);
                    points[1] = new PointF(rectangle.Right - secondSnip, rectangle.Y);
                    points[2] = new PointF(rectangle.Right, secondSnip + rectangle.Y);
                    points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                    points[4] = new PointF(secondSnip + rectangle.X, rectangle.Bottom);
                    points[5] = new PointF(rectangle.X, rectangle.Bottom - secondSnip);
                    break;
                case 4:
                    points[0] = new PointF(secondSnip + rectangle.X, rectangle.Y);
                    points[1] = new PointF(rectangle.Right, rectangle.Y);
                    points[2] = new PointF(rectangle.Right, rectangle.Bottom - secondSnip);
                    points[3] = new PointF(rectangle.Right - secondSnip, rectangle.Bottom);
                    points[4] = new PointF(rectangle.X, rectangle.Bottom);
                    points[5] = new PointF(rectangle.X, secondSnip + rectangle.Y);
                    break;
            }
            // Same six-edge walk as the one-snip branches, closed back at points[0].
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[4]);
            path.AddLine(points[4], points[5]);
            path.AddLine(points[5], points[0]);
            path.CloseFigure();
            result = path;
            return result;
        }

        /// <summary>
        /// Text goes into the inset rectangle derived from the shape's OriginalRect, and the base
        /// class does the drawing.
        /// </summary>
        internal override void DrawText()
        {
            RectangleF rect = this.GetInnerRect(this._shape.OriginalRect);
            base.DrawText(rect);
        }

        /// <summary>
        /// Repeats the snip sizing from GenerateRoundedGraph: adjust values are read only when two
        /// are present, and secondSnip gets the 0.16 default when there is no geometry.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float firstSnip = 0f;
            float secondSnip = 0f;
            if (this._shape.Geometry != null)
            {
                if (this._shape.Geometry.AdjustValues.Count > 1)
                {
                    firstSnip = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(this._shape.Geometry.AdjustValues[0])) / ShapeSnipDiagonalCornerRectangleShape2007.Proportion;
                    secondSnip = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(this._shape.Geometry.AdjustValues[1])) / ShapeSnipDiagonalCornerRectangleShape2007.Proportion;
                }
                else
                {
                    firstSnip = 0f;
                    secondSnip = 0f;
                }
            }
            else
            {
                secondSnip = Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
            }
            // With no positive snip, no corner is cut and the text keeps the full rectangle; one
            // positive snip is enough to trigger the inset.
            if (firstSnip <= 0f && secondSnip <= 0f)
            {
                return rectangle;
            }
            RectangleF rectangleF = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            // All four sides are inset equally by half the larger snip, whatever LineDrawType is.
            // Each corner of the inset box then lies on the diagonal cut of that larger snip; for
            // example, snip 12 puts the top-left corner at (6,6) on the line from (12,0) to
            // (0,12).
            float firstHalf = firstSnip / 2f;
            float secondHalf = secondSnip / 2f;
            // Taking the larger half means a negative snip never outweighs a positive one. Snips
            // 12 and 8 give halves 6 and 4, so the inset is 6.
            float leftInset = (firstHalf > secondHalf) ? firstHalf : secondHalf;
            float rightInset = leftInset;
            float topInset = leftInset;
            float bottomInset = leftInset;
            // With an inset of 6, a 100 by 60 box at (0,0) becomes (6, 6, 88, 48). Without
            // geometry, the same box has secondSnip 9.6 and inset 4.8, giving (4.8, 4.8, 90.4,
            // 50.4).
            rectangleF.X += leftInset;
            rectangleF.Width -= leftInset;
            rectangleF.Width -= rightInset;
            rectangleF.Y += topInset;
            rectangleF.Height -= topInset;
            rectangleF.Height -= bottomInset;
            return rectangleF;
        }
    }
}
