/*
 * Builds the outline of a rectangle with two corners on one side cut off diagonally, or all four
 * cut by two sizes, plus the inset box its text is drawn in. GenerateRoundedGraph reads up to two
 * adjust values as cut lengths for the top and bottom pairs of corners. LineDrawType decides which
 * pair each value goes to, and the edges are traced as a six- or eight-point polygon into a
 * GraphicsPath. DrawText calls GetInnerRect on the shape's OriginalRect, which redoes the same
 * size calculation and trims the box so the text stays clear of the cuts. The sizes are computed
 * in both methods, so their formulas must stay in step.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Summary description for ShapeSnipSameCornerRectangle.
    /// </summary>
    internal class ShapeSnipSameCornerRectangleShape2007 : BaseShape
    {
        /// <summary>
        /// Adds no state of its own; all arguments go straight to the BaseShape constructor.
        /// </summary>
        internal ShapeSnipSameCornerRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, (BaseShapeDrawing)shape)
        {
        }

        /// <summary>
        /// Returns a closed path for the rectangle. Which values are nonzero picks the polygon.
        /// Only the first gives a hexagon with one pair of corners cut, only the second a hexagon
        /// with the opposite pair cut, and both give an octagon; neither gives a plain rectangle.
        /// For LineDrawType 1 and 4 the first value cuts the top pair and the second the bottom
        /// pair, and for 2 and 3 they swap.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float widthcornervalue = 0;
            float heightcornervalue = 0;
            // Hexagon vertices, used by the one-value branches and the no-geometry default.
            PointF[] points = new PointF[6];
            // Octagon vertices, used only when both values are set.
            PointF[] points1 = new PointF[8];

            GraphicsPath gp = new GraphicsPath();
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // Both sizes are a share of the shorter side scaled by Proportion. E.g. a 200
                    // x 100 rectangle with a value of a tenth of Proportion cuts 10 along each
                    // side of a corner. A missing second entry counts as 0.
                    widthcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                    heightcornervalue = _shape.Geometry.AdjustValues.Count > 1 ? (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion) : 0;
                }
                else
                {
                    // No adjust values: both sizes are 0, so the plain rectangle is drawn rather
                    // than the 16% default used without geometry.
                    widthcornervalue = 0;
                    heightcornervalue = 0;
                }

                // First value only. E.g. a 200 x 100 box with a cut of 10 under LineDrawType 1
                // gets top-edge points at X + 10 and Right - 10 and side points at Y + 10, and its
                // bottom corners stay square.
                if (widthcornervalue != 0 && heightcornervalue == 0)
                {
                    switch (_shape.LineDrawType)
                    {
                        // Top pair cut.
                        case 1:
                            points[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - widthcornervalue, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, widthcornervalue + rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                            break;
                        // Bottom pair cut.
                        case 2:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                            points[3] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                            points[4] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                            break;
                        // Same layout as case 2.
                        case 3:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                            points[3] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                            points[4] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                            break;
                        // Same layout as case 1.
                        case 4:
                            points[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - widthcornervalue, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, widthcornervalue + rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                            break;
                    }
                    // The six lines visit the points in order, and the last returns to points[0].
                    // For a LineDrawType outside 1 to 4 every point stays at (0,0).
                    gp.AddLine(points[0], points[1]);
                    gp.AddLine(points[1], points[2]);
                    gp.AddLine(points[2], points[3]);
                    gp.AddLine(points[3], points[4]);
                    gp.AddLine(points[4], points[5]);
                    gp.AddLine(points[5], points[0]);
                }
                else if (widthcornervalue == 0 && heightcornervalue != 0)
                {
                    switch (_shape.LineDrawType)
                    {
                        case 1:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - heightcornervalue);
                            points[3] = new PointF(rectangle.Right - heightcornervalue, rectangle.Bottom);
                            points[4] = new PointF(heightcornervalue + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - heightcornervalue);
                            break;
                        case 2:
                            points[0] = new PointF(heightcornervalue + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - heightcornervalue, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, heightcornervalue + rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, heightcornervalue + rectangle.Y);
                            break;
                        case 3:
                            points[0] = new PointF(heightcornervalue + rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right - heightcornervalue, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, heightcornervalue + rectangle.Y);
                            points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                            points[4] = new PointF(rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, heightcornervalue + rectangle.Y);
                            break;
                        case 4:
                            points[0] = new PointF(rectangle.X, rectangle.Y);
                            points[1] = new PointF(rectangle.Right, rectangle.Y);
                            points[2] = new PointF(rectangle.Right, rectangle.Bottom - heightcornervalue);
                            points[3] = new PointF(rectangle.Right - heightcornervalue, rectangle.Bottom);
                            points[4] = new PointF(heightcornervalue + rectangle.X, rectangle.Bottom);
                            points[5] = new PointF(rectangle.X, rectangle.Bottom - heightcornervalue);
                            break;
                    }
                    gp.AddLine(points[0], points[1]);
                    gp.AddLine(points[1], points[2]);
                    gp.AddLine(points[2], points[3]);
                    gp.AddLine(points[3], points[4]);
                    gp.AddLine(points[4], points[5]);
                    gp.AddLine(points[5], points[0]);
                }
                else if (widthcornervalue != 0 && heightcornervalue != 0)
                {
                    switch (_shape.LineDrawType)
                    {
                        // Top corners cut by the first value, bottom corners by the second. E.g.
                        // 200 x 100 with cuts of 20 and 10 gives a top edge from X + 20 to Right -
                        // 20 and a bottom edge from X + 10 to Right - 10.
                        case 1:
                            points1[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                            points1[1] = new PointF(rectangle.Right - widthcornervalue, rectangle.Y);
                            points1[2] = new PointF(rectangle.Right, widthcornervalue + rectangle.Y);
                            points1[3] = new PointF(rectangle.Right, rectangle.Bottom - heightcornervalue);
                            points1[4] = new PointF(rectangle.Right - heightcornervalue, rectangle.Bottom);
                            points1[5] = new PointF(heightcornervalue + rectangle.X, rectangle.Bottom);
                            points1[6] = new PointF(rectangle.X, rectangle.Bottom - heightcornervalue);
                            points1[7] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                            break;
                        // Top corners cut by the second value, bottom corners by the first.
                        case 2:
                            points1[0] = new PointF(heightcornervalue + rectangle.X, rectangle.Y);
                            points1[1] = new PointF(rectangle.Right - heightcornervalue, rectangle.Y);
                            points1[2] = new PointF(rectangle.Right, heightcornervalue + rectangle.Y);
                            points1[3] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                            points1[4] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                            points1[5] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                            points1[6] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                            points1[7] = new PointF(rectangle.X, heightcornervalue + rectangle.Y);
                            break;
                        // Same layout as case 2.
                        case 3:
                            points1[0] = new PointF(heightcornervalue + rectangle.X, rectangle.Y);
                            points1[1] = new PointF(rectangle.Right - heightcornervalue, rectangle.Y);
                            points1[2] = new PointF(rectangle.Right, heightcornervalue + rectangle.Y);
                            points1[3] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                            points1[4] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                            points1[5] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                            points1[6] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                            points1[7] = new PointF(rectangle.X, heightcornervalue + rectangle.Y);
                            break;
                        // Same layout as case 1.
                        case 4:
                            points1[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                            points1[1] = new PointF(rectangle.Right - widthcornervalue, rectangle.Y);
                            points1[2] = new PointF(rectangle.Right, widthcornervalue + rectangle.Y);
                            points1[3] = new PointF(rectangle.Right, rectangle.Bottom - heightcornervalue);
                            points1[4] = new PointF(rectangle.Right - heightcornervalue, rectangle.Bottom);
                            points1[5] = new PointF(heightcornervalue + rectangle.X, rectangle.Bottom);
                            points1[6] = new PointF(rectangle.X, rectangle.Bottom - heightcornervalue);
                            points1[7] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                            break;

                    }
                    // Traces all eight edges in order and returns to points1[0].
                    gp.AddLine(points1[0], points1[1]);
                    gp.AddLine(points1[1], points1[2]);
                    gp.AddLine(points1[2], points1[3]);
                    gp.AddLine(points1[3], points1[4]);
                    gp.AddLine(points1[4], points1[5]);
                    gp.AddLine(points1[5], points1[6]);
                    gp.AddLine(points1[6], points1[7]);
                    gp.AddLine(points1[7], points1[0]);
                }
                else 
                {
                    // Both sizes zero.
                    gp.AddRectangle(rectangle);
                }
            }
            else
            {
                // No geometry: only the first size gets a default, 16% of the shorter side, and it
                // is laid out as in the first-value branch, top pair for 1 and 4 and bottom pair
                // for 2 and 3. E.g. 200 x 100 gives cuts of 16.
                widthcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * 0.16f);
            
                switch (_shape.LineDrawType)
                {
                    case 1:
                        points[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                        points[1] = new PointF(rectangle.Right - widthcornervalue, rectangle.Y);
                        points[2] = new PointF(rectangle.Right, widthcornervalue + rectangle.Y);
                        points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                        points[4] = new PointF(rectangle.X, rectangle.Bottom);
                        points[5] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                        break;
                    case 2:
                        points[0] = new PointF(rectangle.X, rectangle.Y);
                        points[1] = new PointF(rectangle.Right, rectangle.Y);
                        points[2] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                        points[3] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                        points[4] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                        points[5] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                        break;
                    case 3:
                        points[0] = new PointF(rectangle.X, rectangle.Y);
                        points[1] = new PointF(rectangle.Right, rectangle.Y);
                        points[2] = new PointF(rectangle.Right, rectangle.Bottom - widthcornervalue);
                        points[3] = new PointF(rectangle.Right - widthcornervalue, rectangle.Bottom);
                        points[4] = new PointF(widthcornervalue + rectangle.X, rectangle.Bottom);
                        points[5] = new PointF(rectangle.X, rectangle.Bottom - widthcornervalue);
                        break;
                    case 4:
                        points[0] = new PointF(widthcornervalue + rectangle.X, rectangle.Y);
                        points[1] = new PointF(rectangle.Right - widthcornervalue, rectangle.Y);
                        points[2] = new PointF(rectangle.Right, widthcornervalue + rectangle.Y);
                        points[3] = new PointF(rectangle.Right, rectangle.Bottom);
                        points[4] = new PointF(rectangle.X, rectangle.Bottom);
                        points[5] = new PointF(rectangle.X, widthcornervalue + rectangle.Y);
                        break;
                }
                // For a LineDrawType outside 1 to 4 every point stays at (0,0).
                gp.AddLine(points[0], points[1]);
                gp.AddLine(points[1], points[2]);
                gp.AddLine(points[2], points[3]);
                gp.AddLine(points[3], points[4]);
                gp.AddLine(points[4], points[5]);
                gp.AddLine(points[5], points[0]);
            }
            
            // In the polygon branches the last line already ends where the first began;
            // CloseFigure marks the figure closed.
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
        /// Redoes the size calculation of GenerateRoundedGraph and trims the box by half of each
        /// cut. Returns the rectangle itself when neither size is positive.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float widthcornervalue = 0;
            float heightcornervalue = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // Same formula as the outline: one adjust value is enough here, and a missing
                    // second one counts as 0.
                    widthcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                    heightcornervalue = _shape.Geometry.AdjustValues.Count > 1 ? (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion) : 0;
                }
                else
                {
                    widthcornervalue = 0;
                    heightcornervalue = 0;
                }
            }
            else
            {
                // Without geometry, only the first value gets the default here. So r2 is 0 and r1
                // drives every inset.
                widthcornervalue = (Math.Min(rectangle.Width, rectangle.Height) * 0.16f);
            }
            // Both sizes 0 or negative means no trimming.
            if (widthcornervalue <= 0 && heightcornervalue <= 0)
            {
                return rectangle;
            }
            else
            {
                RectangleF rect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                // Half of each cut length. E.g. cuts of 20 and 10 give r1 = 10 and r2 = 5.
                float r1 = widthcornervalue / 2;
                float r2 = heightcornervalue / 2;
                float lMargin = 0;
                float tMargin = 0;
                float rMargin = 0;
                float bMargin = 0;
                // Types 1 and 4 cut the top pair with the first value, so the top inset uses r1
                // and the bottom r2, and both side insets take the larger. Any other LineDrawType,
                // including values outside 1 to 4, takes the swapped branch.
                if (_shape.LineDrawType == 1 || _shape.LineDrawType == 4)
                {
                    lMargin = r1 > r2 ? r1 : r2;
                    rMargin = r1 > r2 ? r1 : r2;
                    tMargin = r1;
                    bMargin = r2;
                }
                else
                {
                    // Here the first value's cut is at the bottom, so r1 moves to the bottom
                    // inset.
                    lMargin = r1 > r2 ? r1 : r2;
                    rMargin = r1 > r2 ? r1 : r2;
                    tMargin = r2;
                    bMargin = r1;
                }

                // E.g. 200 x 100 at (0,0) with r1 = 10 and r2 = 5 under type 1 has left and right
                // insets of 10, top 10 and bottom 5. That gives a box at (10, 10) with size 180 x
                // 85.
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
