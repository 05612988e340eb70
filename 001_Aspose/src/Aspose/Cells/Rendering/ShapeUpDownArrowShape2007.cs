/*
 * Draws an up-down arrow. GenerateRoundedGraph turns the shape size and the geometry's adjust
 * values into a ten-point outline with a head at each end and a centered shaft. The outline is
 * placed at _offsetX and _offsetY, not at the rectangle's own X and Y. When the shaft has no
 * width, two special sizes give open lines or a triangle instead. GetConnectionPoints works out
 * eight glue points from a box on its own and uses the shape adjust values as plain fractions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Charts;
using Aspose.Cells.Geometry;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Summary description for ShapeUpDownArrowShape2007.
    /// </summary>
    internal class ShapeUpDownArrowShape2007 : BaseShape
    {
        internal ShapeUpDownArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Only the rectangle's width and height are used; the position comes from the base
        /// offsets. The head length is min(W, H) times adj1 over Proportion, and shapeAdjHeight is
        /// H minus that length. So the top head's base sits at H - shapeAdjHeight and the bottom
        /// head's base at shapeAdjHeight. With no geometry or no adjust values, 50000 stands in for
        /// both.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {

            float shapeAdjWidth = 1;
            float shapeAdjHeight = 1;

            PointF[] points = new PointF[10];
            GraphicsPath gp = new GraphicsPath();

            if (this._shape.Geometry != null)
            {
                if (this._shape.Geometry.AdjustValues.Count > 0)
                {
                    // Shaft width is the width times adj0 over Proportion. This branch reads both
                    // [0] and [1] whenever the list is non-empty.
                    shapeAdjWidth = rectangle.Width * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                    float heightProp;
                    if (rectangle.Height > rectangle.Width)
                    {
                        heightProp = rectangle.Height / rectangle.Width;
                    }
                    else
                    {
                        heightProp = 1.0f;
                    }
                    shapeAdjHeight = rectangle.Height * (1 - Convert.ToSingle(this._shape.Geometry.AdjustValues[1]) / (Proportion * heightProp));
                }
                else
                {
                    shapeAdjWidth = rectangle.Width * (50000 / Proportion);
                    // Here heightProp is capped at 1 as above, so the head length follows the
                    // shorter side.
                    float heightProp = rectangle.Height > rectangle.Width ? rectangle.Height / rectangle.Width : 1.0f;
                    shapeAdjHeight = rectangle.Height * (1 - 50000 / (Proportion * heightProp));
                }

            }
            else
            {
                // Without geometry, the same 50000 defaults apply as with an empty adjust list.
                shapeAdjWidth = rectangle.Width * (50000 / Proportion);
                float heightProp = rectangle.Height > rectangle.Width ? rectangle.Height / rectangle.Width : 1.0f;
                shapeAdjHeight = rectangle.Height * (1 - 50000 / (Proportion * heightProp));
            }

            // With a zero-width shaft and shapeAdjHeight equal to the width, this returns open
            // strokes: a horizontal line across the middle and a vertical line down the right edge
            // that meets it.
            if (shapeAdjWidth <= 0 && shapeAdjHeight == rectangle.Width)
            {
                points[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                points[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                points[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                points[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                gp.AddLine(points[0], points[2]);
                gp.AddLine(points[1], points[2]);
                gp.AddLine(points[2], points[3]);
                return gp;
            }
            else if (shapeAdjWidth <= 0 && shapeAdjHeight <= 0)
            {
                // With a zero-width shaft and shapeAdjHeight at or below zero, this returns a
                // closed triangle from the top-left corner to the right middle to the bottom-left
                // corner.
                points[0] = new PointF(_offsetX, _offsetY);
                points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                points[2] = new PointF(_offsetX, rectangle.Height + _offsetY);

                gp.AddLine(points[0], points[1]);
                gp.AddLine(points[1], points[2]);
                gp.AddLine(points[2], points[0]);
                return gp;
            }
            else
            {
                // Every listed LineDrawType builds the same ten points. They run from the top
                // head's left base to the up apex and the top head's right base, down the shaft's
                // right side, to the bottom head's right base, the down apex and the bottom head's
                // left base, then back up the shaft's left side. Example: a 100 x 200 box with
                // offsets 0, shaft 50 and shapeAdjHeight 150 gives (0,50), (50,0), (100,50),
                // (75,50), (75,150), (100,150), (50,200), (0,150), (25,150), (25,50).
                switch (_shape.LineDrawType)
                {
                    //box up
                    case 1:
                    case 2:
                    case 4:

                        points[0] = new PointF(_offsetX, rectangle.Height - shapeAdjHeight + _offsetY);
                        points[1] = new PointF(rectangle.Width / 2 + _offsetX, _offsetY);//changed to liner joint
                        points[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height - shapeAdjHeight + _offsetY);
                        points[3] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth + _offsetX, rectangle.Height - shapeAdjHeight + _offsetY);
                        points[4] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth + _offsetX, shapeAdjHeight + _offsetY);
                        points[5] = new PointF(rectangle.Width + _offsetX, shapeAdjHeight + _offsetY);
                        points[6] = new PointF(rectangle.Width / 2 + _offsetX, rectangle.Height + _offsetY);//changed to liner joint
                        points[7] = new PointF(_offsetX, shapeAdjHeight + _offsetY);
                        points[8] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + _offsetX, shapeAdjHeight + _offsetY);
                        points[9] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + _offsetX, rectangle.Height - shapeAdjHeight + _offsetY);
                        break;

                    //up and down
                    case 3:

                        points[0] = new PointF(_offsetX, rectangle.Height - shapeAdjHeight + _offsetY);
                        points[1] = new PointF(rectangle.Width / 2 + _offsetX, _offsetY);//changed to liner joint
                        points[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height - shapeAdjHeight + _offsetY);
                        points[3] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth + _offsetX, rectangle.Height - shapeAdjHeight + _offsetY);
                        points[4] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + shapeAdjWidth + _offsetX, shapeAdjHeight + _offsetY);
                        points[5] = new PointF(rectangle.Width + _offsetX, shapeAdjHeight + _offsetY);
                        points[6] = new PointF(rectangle.Width / 2 + _offsetX, rectangle.Height + _offsetY);//changed to liner joint
                        points[7] = new PointF(_offsetX, shapeAdjHeight + _offsetY);
                        points[8] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + _offsetX, shapeAdjHeight + _offsetY);
                        points[9] = new PointF((rectangle.Width - shapeAdjWidth) / 2 + _offsetX, rectangle.Height - shapeAdjHeight + _offsetY);
                        break;

                }
                // Ten edges form one closed figure that ends back at the top head's left base.
                gp.AddLine(points[0], points[1]);
                gp.AddLine(points[1], points[2]);
                gp.AddLine(points[2], points[3]);
                gp.AddLine(points[3], points[4]);
                gp.AddLine(points[4], points[5]);
                gp.AddLine(points[5], points[6]);
                gp.AddLine(points[6], points[7]);
                gp.AddLine(points[7], points[8]);
                gp.AddLine(points[8], points[9]);
                gp.AddLine(points[9], points[0]);
                gp.CloseFigure();
                return gp;
            }

        }
        /// <summary>
        /// Eight points run from the top tip down the left side to the bottom tip and back up the
        /// right side. adjustY is the head length, min(w, h) times the second shape adjust value.
        /// The middle points sit adjustX / 2 in from each side. For a 100 x 200 box at the origin
        /// with no adjust values, adjustX = 50 and adjustY = 50, giving (50, 0), (0, 50), (25,
        /// 100), (0, 150), (50, 200), (100, 150), (75, 100), (100, 50).
        /// </summary>
        internal static PointF[] GetConnectionPoints(System.Drawing.RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float x1 = r.X;
            float y1 = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;
            float cx = x1 + r.Width / 2;
            float cy = y1 + r.Height / 2;
            float w = r.Width;
            float h = r.Height;
            float heightProp = h > w ? h / w : 1;
            float adjustX = w / 2;
            float adjustY = h * 0.5F / heightProp;
            if (geometry != null)
            {
                System.Collections.Generic.List<AdjustValue> shapeAdjs = geometry.ShapeAdjustValues;
                if (shapeAdjs.Count > 0)
                {
                    // Here adjust values are plain fractions, not divided by Proportion. The first
                    // sets adjustX as a share of the width, so the middle points move in by w *
                    // value / 2 from each side. Both [0] and [1] are read whenever the list is
                    // non-empty.
                    adjustX = w * (float)shapeAdjs[0].Value;
                    adjustY = h * (float)shapeAdjs[1].Value / heightProp;
                }
            }
            PointF[] pts = new PointF[8];
            pts[0] = new PointF(cx, y1);
            pts[1] = new PointF(x1, y1 + adjustY);
            pts[2] = new PointF(x1 + adjustX / 2, cy);
            pts[3] = new PointF(x1, y2 - adjustY);
            pts[4] = new PointF(cx, y2);
            pts[5] = new PointF(x2, pts[3].Y);
            pts[6] = new PointF(x2 - adjustX / 2, cy);
            pts[7] = new PointF(x2, pts[1].Y);
            return pts;
        }

    }
}
