/*
 * Builds the outline of a down arrow callout as one polygon: a box across the full width, a
 * narrower stem, and an arrowhead, or the same outline mirrored vertically for offsetted line draw
 * types. GenerateRoundedGraph also records the box area in mTextRect. DrawText later uses that
 * rectangle so text stays in the box and out of the arrow. GetConnectionPoints separately returns
 * four connection points for a plain rectangle.
 */
using System;
using Aspose.Cells.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing;
using Aspose.Cells.Drawing.Charts;
using Aspose.Cells.Drawing.Geometries;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering.GraphicsPaths;

namespace Aspose.Cells.Rendering
{
    class ShapeDownArrowCalloutShape2007 : BaseShape
    {
        GraphicsPath shapePath = null;
        /// <summary>
        /// Holds the text area. It starts as the full shape rectangle and is replaced by the box
        /// part each time GenerateRoundedGraph runs. If DrawText runs before that, the text uses
        /// the whole rectangle.
        /// </summary>
        RectangleF mTextRect = new RectangleF();

        internal ShapeDownArrowCalloutShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }

        /// <summary>
        /// The rectangle argument is not read. Position comes from the offsets and size from
        /// OriginalRect. The first three adjust values scale with the smaller side; the fourth, the
        /// box depth, scales with the height.
        /// </summary>
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float _x = this._offsetX;
            float _y = this._offsetY;

            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            float adjustValue1 = 0f;
            float adjustValue2 = 0f;
            float adjustValue3 = 0f;
            float adjustValue4 = 0f;
            float adjustPoint1, adjustPoint2, adjustPoint3, boxBottom;

            float smallHeight = Math.Min(width, height);

            if (_shape.Geometry != null)
            {
                // All four values are read only when the geometry holds more than three. Otherwise
                // every value falls back to its default.
                if (_shape.Geometry.AdjustValues.Count > 3)
                {
                    adjustValue1 = smallHeight * (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                    adjustValue2 = smallHeight * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion;
                    adjustValue3 = smallHeight * Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion;
                    adjustValue4 = height * Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion;
                }
                else
                {
                    // These defaults use 25000 for the first three values and 66019 for the box
                    // depth, each divided by Proportion.
                    adjustValue1 = smallHeight * (25000f / Proportion);
                    adjustValue2 = smallHeight * (25000f / Proportion);
                    adjustValue3 = smallHeight * (25000f / Proportion);
                    adjustValue4 = height * (66019f / Proportion);
                }
            }
            else
            {
                adjustValue1 = smallHeight * (25000f / Proportion);
                adjustValue2 = smallHeight * (25000f / Proportion);
                adjustValue3 = smallHeight * (25000f / Proportion);
                adjustValue4 = height * (66019f / Proportion);
            }
            // Example: width 100 and height 200, with the first three ratios at 0.25, gives 25 for
            // each. That makes adjustPoint2 = 175, adjustPoint3 = 50 - 25 = 25 and boxBottom = 50
            // - 12.5 = 37.5. The stem then spans x 37.5 to 62.5, the wings sit at x 25 and 75, and
            // the tip is at (50, 200).
            adjustPoint1 = adjustValue4;
            adjustPoint2 = height - adjustValue3;

            adjustPoint3 = width / 2f - adjustValue2;
            boxBottom = width / 2f - adjustValue1 / 2f;

            PointF[] p = new PointF[11];

            GraphicsPath path = new GraphicsPath();

            // For any LineDrawType not listed, all eleven points stay at (0,0) and the polygon is
            // degenerate.
            switch (_shape.LineDrawType)
            {
                case LineDrawType.Normal:
                case LineDrawType.Aliased:
                    p[0] = new PointF(_x, _y);
                    p[1] = new PointF(_x, _y + adjustPoint1);
                    p[2] = new PointF(_x + boxBottom, _y + adjustPoint1);
                    p[3] = new PointF(_x + boxBottom, _y + adjustPoint2);
                    p[4] = new PointF(_x + adjustPoint3, _y + adjustPoint2);
                    p[5] = new PointF(_x + width / 2f, _y + height);
                    p[6] = new PointF(_x + width - adjustPoint3, _y + adjustPoint2);
                    p[7] = new PointF(_x + width - boxBottom, _y + adjustPoint2);
                    p[8] = new PointF(_x + width - boxBottom, _y + adjustPoint1);
                    p[9] = new PointF(_x + width, _y + adjustPoint1);
                    p[10] = new PointF(_x + width, _y);
                    break;
                // This is the vertical mirror: the tip is at the top, the head ends at
                // adjustValue3, and the box occupies the bottom adjustPoint1 of the height.
                case LineDrawType.XOffsetted:
                case LineDrawType.YOffsetted:
                    p[0] = new PointF(_x, _y + height - adjustPoint1);
                    p[1] = new PointF(_x + boxBottom, _y + height - adjustPoint1);
                    p[2] = new PointF(_x + boxBottom, _y + adjustValue3);
                    p[3] = new PointF(_x + adjustPoint3, _y + adjustValue3);
                    p[4] = new PointF(_x + width / 2f, _y);
                    p[5] = new PointF(_x + width - adjustPoint3, _y + adjustValue3);
                    p[6] = new PointF(_x + width - boxBottom, _y + adjustValue3);
                    p[7] = new PointF(_x + width - boxBottom, _y + height - adjustPoint1);
                    p[8] = new PointF(_x + width, _y + height - adjustPoint1);
                    p[9] = new PointF(_x + width, _y + height);
                    p[10] = new PointF(_x, _y + height);
                    break;
            }
            // p[0] is the box's top-left corner in both layouts. It is the shape's top in the
            // normal case and height - adjustPoint1 from the top in the mirrored case.
            mTextRect = new RectangleF(p[0].X, p[0].Y, width, adjustPoint1);
            path.AddPolygon(p);
            return path;
        }

        /// <summary>
        /// Draws using the rectangle stored by the last GenerateRoundedGraph call.
        /// </summary>
        internal override void DrawText()
        {
            base.DrawText(mTextRect);
        }

        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float centerX = r.X + r.Width / 2f;
            float centerY = r.Y + r.Height / 2f;

            float width = r.Width;
            float height = r.Height;
            // The box height defaults to 0.66019 of the height. The fourth adjust value is read as
            // a fraction when the geometry has at least four values.
            float adjustValue = height * 0.66019f;

            if (geometry != null && geometry.ShapeAdjustValues.Count > 3)
            {
                adjustValue = height * (float)geometry.ShapeAdjustValues[3].Value;
            }
            // The points are top center, left edge at half the box depth, the arrow tip at bottom
            // center, and the right edge at the same height. With height 200 and the default,
            // points[1].Y is top + 66.019.
            PointF[] points = new PointF[4];
            points[0] = new PointF(centerX, top);
            points[1] = new PointF(left, top + adjustValue / 2f);
            points[2] = new PointF(centerX, bottom);
            points[3] = new PointF(right, points[1].Y);
            return points;
        }
    }
}
