/*
 * Draws a three-headed block arrow: a vertical shaft with one head, joined to a horizontal bar
 * with a head at each end. GenerateRoundedGraph turns three adjust values, all scaled by the
 * shorter side, into a 17-point polygon. It flips the polygon top to bottom for two of the draw
 * types. GetConnectionPoints gives four glue points from a separate list of fractions.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.TextBoxes;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Summary description for ShapeLeftRightUpArrowShape2007.
    /// </summary>
    internal class ShapeLeftRightUpArrowShape2007 : BaseShape
    {
        /// <summary>
        /// Only passes the graphics target, origin and shape model to BaseShape.
        /// </summary>
        internal ShapeLeftRightUpArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Example: a 100 by 100 box with each value a quarter of Proportion gives shaft 25, head
        /// half-width 25 and head length 25. The top head's base runs from x 25 to 75 at y 25. The
        /// vertical shaft spans x 37.5 to 62.5 and the bar spans y 62.5 to 87.5. The side heads
        /// span y 50 to 100, with tips at y 75.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            float distAfterOfArrow = 0;
            float arrowHeight = 0;
            float heightOfDisc = 0;
            float smaller = Math.Min(width, height);
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 2)
                {
                    // The list is read only when it holds at least three adjust values.
                    // distAfterOfArrow is the shaft thickness, arrowHeight is half of each head's
                    // width, and heightOfDisc is the head length, all scaled by the shorter side.
                    distAfterOfArrow = smaller * (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                    arrowHeight = smaller * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion;
                    heightOfDisc = smaller * Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion;
                    // Both checks compare the raw adjust value 1. At exactly 50000 every head gets
                    // zero length. At 0 the shaft thickness is zeroed too, so a shape with no head
                    // width draws no shaft either.
                    if (Convert.ToSingle(_shape.Geometry.AdjustValues[1]) == 50000)
                        heightOfDisc = 0;
                    if (Convert.ToSingle(_shape.Geometry.AdjustValues[1]) == 0)
                        distAfterOfArrow = 0;
                }
                else
                {
                    // Without enough adjust values, all three sizes default to the same share of
                    // the shorter side.
                    distAfterOfArrow = smaller * (25000f / Proportion);
                    arrowHeight = smaller * (25000f / Proportion);
                    heightOfDisc = smaller * (25000f / Proportion);
                }
            }
            else
            {
                distAfterOfArrow = smaller * (25000f / Proportion);
                arrowHeight = smaller * (25000f / Proportion);
                heightOfDisc = smaller * (25000f / Proportion);
            }

            // aroundLength is the x of the vertical head's left base corner, and heightOfGraph is
            // half the shaft. heightOfAfter is how far a head reaches past the shaft edge on each
            // side. widthOfGraph is the x of the vertical shaft's left edge.
            float aroundLength = width / 2 - arrowHeight;
            float heigthAfter = heightOfDisc;
            float heightOfGraph = distAfterOfArrow / 2;
            float heightOfAfter = arrowHeight - distAfterOfArrow / 2;
            float widthOfGraph = width / 2 - heightOfGraph;

            PointF[] p = new PointF[17];
            // Types 1 and 4 put the single head at the top and the bar along the bottom; types 2
            // and 3 mirror this top to bottom. Each case lists its points in order around the
            // outline, starting at the vertical head's base.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 4:
                    p[0] = new PointF(x + aroundLength, y + heigthAfter);
                    p[1] = new PointF(x + width / 2, y);
                    p[2] = new PointF(x + width - aroundLength, y + heigthAfter);
                    p[3] = new PointF(x + width - widthOfGraph, y + heigthAfter);
                    p[4] = new PointF(x + width - widthOfGraph, y + height - heightOfAfter - 2 * heightOfGraph);
                    p[5] = new PointF(x + width - heigthAfter, y + height - heightOfAfter - 2 * heightOfGraph);
                    p[6] = new PointF(x + width - heigthAfter, y + height - 2 * heightOfAfter - 2 * heightOfGraph);
                    p[7] = new PointF(x + width, y + height - heightOfAfter - heightOfGraph);
                    p[8] = new PointF(x + width - heigthAfter, y + height);
                    p[9] = new PointF(x + width - heigthAfter, y + height - heightOfAfter);
                    p[10] = new PointF(x + heigthAfter, y + height - heightOfAfter);
                    p[11] = new PointF(x + heigthAfter, y + height);
                    p[12] = new PointF(x, y + height - heightOfAfter-heightOfGraph);
                    p[13] = new PointF(x + heigthAfter, y + height - 2 * heightOfAfter-2*heightOfGraph);
                    p[14] = new PointF(x + heigthAfter, y + height - heightOfAfter-2*heightOfGraph);
                    p[15] = new PointF(x + widthOfGraph, y + height - heightOfAfter-2*heightOfGraph);
                    p[16] = new PointF(x + widthOfGraph, y + heigthAfter);
                    break;
                case 2:
                case 3:
                    p[0] = new PointF(x + aroundLength, y + height - heigthAfter);
                    p[1] = new PointF(x + width / 2, y + height);
                    p[2] = new PointF(x + width - aroundLength, y + height - heigthAfter);
                    p[3] = new PointF(x + width - widthOfGraph, y + height - heigthAfter);
                    // In this mirrored layout the bar spans from heightOfAfter to heightOfAfter
                    // plus the shaft below the top, and the side tips sit at y + arrowHeight.
                    p[4] = new PointF(x + width - widthOfGraph, y + heightOfAfter + distAfterOfArrow);
                    p[5] = new PointF(x + width - heigthAfter, y + heightOfAfter + distAfterOfArrow);
                    p[6] = new PointF(x + width - heigthAfter, y + 2 * arrowHeight);
                    p[7] = new PointF(x + width, y + arrowHeight);
                    p[8] = new PointF(x + width - heigthAfter, y);
                    p[9] = new PointF(x + width - heigthAfter, y + heightOfAfter);
                    p[10] = new PointF(x + heigthAfter, y + heightOfAfter);
                    p[11] = new PointF(x + heigthAfter, y);
                    p[12] = new PointF(x, y + arrowHeight);
                    p[13] = new PointF(x + heigthAfter, y + 2 * arrowHeight);
                    p[14] = new PointF(x + heigthAfter, y + 2 * arrowHeight - heightOfAfter);
                    p[15] = new PointF(x + widthOfGraph, y + 2 * arrowHeight - heightOfAfter);
                    p[16] = new PointF(x + widthOfGraph, y + height - heigthAfter);
                    break;
                default:
                    break;
            }
            GraphicsPath gPath = new GraphicsPath();
            // AddPolygon closes the 17 points into one figure.
            gPath.AddPolygon(p);
            return gPath;
        }
        #region ConnectionPoint
        /// <summary>
        /// Returns the vertical tip, the left tip, the bar's bottom edge at the centre, and the
        /// right tip, assuming the single head is at the top. The list values are ready fractions
        /// of the shorter side. The side tips land at bottom minus the second value times that
        /// side, because heigthAfter plus heightOfAfter equals distAfterOfArrow. Example: 100 by
        /// 100 with defaults puts the tips 25 above the bottom and the bar bottom 12.5 above it.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float centerX = left + r.Width / 2f;
            float centerY = top + r.Height / 2f;

            float width = r.Width;
            float height = r.Height;
            float smaller = Math.Min(width, height);

            float arrowHeight = smaller * 0.25f;
            float distAfterOfArrow = smaller * 0.25f;
            if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
            {
                arrowHeight = smaller * (float)geometry.ShapeAdjustValues[0].Value;
                distAfterOfArrow = smaller * (float)geometry.ShapeAdjustValues[1].Value;
                // A zero second value also zeroes the first, so the side tips and the centre point
                // all fall onto the bottom edge.
                if (distAfterOfArrow == 0)
                {
                    arrowHeight = 0;
                }
            }
            float heigthAfter = arrowHeight / 2;
            float heightOfAfter = distAfterOfArrow - arrowHeight / 2;
            PointF[] points = new PointF[4];
            points[0] = new PointF(centerX, top);        
            points[1] = new PointF(left, bottom - heightOfAfter - heigthAfter);       
            points[2] = new PointF(centerX, bottom - heightOfAfter);
            points[3] = new PointF(right, points[1].Y);
            return points;
        }
        #endregion
    }
}
