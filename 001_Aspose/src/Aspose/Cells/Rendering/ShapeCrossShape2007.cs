/*
 * Draws a plus-shaped cross by cutting a square of side sp from each corner of the shape's
 * rectangle. It narrows the text box into the bar that runs along the longer side. CalcSp supplies
 * sp for both.
 */
using System;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeCrossShape2007 : BaseShape
    {
        internal ShapeCrossShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {

            
        }


        /// <summary>
        /// sp is the smaller side times the first adjust value divided by Proportion, or 0.24 of
        /// the smaller side when there is no geometry or adjust value. A 100 by 60 shape with no
        /// adjust values gets 14.4.
        /// </summary>
        private float CalcSp(RectangleF rectangle)
        {
            float sp = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    sp =System.Math.Min( rectangle.Width,rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                }
                else
                {
                    sp =System.Math.Min( rectangle.Width,rectangle.Height)* 0.24f;
                }
            }
            else
            {
                sp =System.Math.Min( rectangle.Width,rectangle.Height)* 0.24f;
            }
            return sp;
        }

        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath graphicsPath = new GraphicsPath();

            PointF[] points = new PointF[12];

            float sp = CalcSp(rectangle);
            // A zero or negative sp leaves no notches, so the plain rectangle is returned.
            if( sp<=0)
            {
                graphicsPath.AddRectangle(rectangle);
                graphicsPath.CloseFigure();
                return graphicsPath;
            }
            // The twelve points run clockwise from the left edge of the top-left notch, at the
            // renderer offset with the rectangle's size. For 100 by 60 and sp 14.4 the top arm
            // spans x 14.4 to 85.6.
            points[0] = new PointF(_offsetX, sp + _offsetY);
            points[1] = new PointF(sp + _offsetX, sp + _offsetY);
            points[2] = new PointF(sp + _offsetX, _offsetY);
            points[3] = new PointF(rectangle.Width - sp + _offsetX, _offsetY);

            points[4] = new PointF(rectangle.Width - sp + _offsetX, sp + _offsetY);
            points[5] = new PointF(rectangle.Width + _offsetX, sp + _offsetY);
            points[6] = new PointF(rectangle.Width + _offsetX, rectangle.Height - sp + _offsetY);
            points[7] = new PointF(rectangle.Width - sp + _offsetX, rectangle.Height - sp + _offsetY);

            points[8] = new PointF(rectangle.Width - sp + _offsetX, rectangle.Height + _offsetY);
            points[9] = new PointF(sp + _offsetX, rectangle.Height + _offsetY);
            points[10] = new PointF(sp + _offsetX, rectangle.Height - sp + _offsetY);
            points[11] = new PointF(_offsetX, rectangle.Height - sp + _offsetY);

            graphicsPath.AddLine(points[0], points[1]);
            graphicsPath.AddLine(points[1], points[2]);
            graphicsPath.AddLine(points[2], points[3]);
            graphicsPath.AddLine(points[3], points[4]);
            graphicsPath.AddLine(points[4], points[5]);
            graphicsPath.AddLine(points[5], points[6]);
            graphicsPath.AddLine(points[6], points[7]);
            graphicsPath.AddLine(points[7], points[8]);
            graphicsPath.AddLine(points[8], points[9]);
            graphicsPath.AddLine(points[9], points[10]);
            graphicsPath.AddLine(points[10], points[11]);
            graphicsPath.AddLine(points[11], points[0]);
            graphicsPath.CloseFigure();

            return graphicsPath;
        }

        /// <summary>
        /// sp is taken from the shape's original rectangle, not from rectText. A wide cross loses
        /// sp at top and bottom, keeping the text in the horizontal bar; otherwise it loses sp at
        /// left and right. The base adjustments then apply to the trimmed box.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {


            RectangleF originalRect = _shape.OriginalRect;
            float p = CalcSp(originalRect);
            if (originalRect.Width > originalRect.Height)
            {
                rectText.Y = rectText.Y + p;
                rectText.Height = rectText.Height - 2 * p;
            }
            else
            {
                rectText.X = rectText.X + p;
                rectText.Width = rectText.Width - 2 * p;
            }
            return base.TextRect(rectText);
        }




    }
}
