/*
 * Draws a parallelogram shape. GenerateRoundedGraph turns the first adjust value, or a default of
 * 23958, into a horizontal slant: it is scaled by the smaller side of the rectangle, divided by
 * Proportion, and used to build a four-sided path whose slant direction follows LineDrawType.
 * TextRect computes the same slant to shrink the text area. The static GetConnectionPoints returns
 * six anchor points on the outline from a ratio taken from ShapeAdjustValues.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
    internal class ShapeParallelogramShape2007 : BaseShape
    {
        internal ShapeParallelogramShape2007(AbstractGraphics g,float x,float y,ShapeShape2007 shape):base(g,x,y,shape)
        {
        }
        /// <summary>
        /// The outline uses only the rectangle's width and height, placed at _offsetX/_offsetY. The
        /// rectangle's own X and Y are read only by the plain-rectangle fallback below.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path=new GraphicsPath();
            float degree;
            if(_shape.Geometry!=null)
            {
                if(_shape.Geometry.AdjustValues.Count>0)
                {
                    degree=Math.Min(rectangle.Width,rectangle.Height)*Convert.ToSingle(_shape.Geometry.AdjustValues[0])/Proportion;
                }
                else
                {
                    degree=Math.Min(rectangle.Width,rectangle.Height)*(23958f/Proportion);
                }
            }
            else
            {
                  degree=Math.Min(rectangle.Width,rectangle.Height)*(23958f/Proportion);
            }
            // A slant of zero or less, as from a zero or negative adjust value, gives the plain
            // rectangle instead of a parallelogram.
            if(degree<=0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }
            PointF[] points=new PointF[4];
            switch (_shape.LineDrawType)
            {
                // Cases 1 and 3 shift the top edge right and the bottom edge left. With a slant of
                // 10 on a 100 by 50 box and zero offsets, the corners are (10,0), (100,0),
                // (90,50), (0,50). Cases 2 and 4 mirror this to (0,0), (90,0), (100,50), (10,50).
                // Any other value leaves all four points at (0,0).
                case 1:
                case 3:
                    points[0] = new PointF(degree + _offsetX, _offsetY );
                    points[1] = new PointF(rectangle.Width +_offsetX, _offsetY);
                    points[2] = new PointF(rectangle.Width -degree + _offsetX, rectangle.Height + _offsetY);
                    points[3] = new PointF(_offsetX, rectangle.Height + _offsetY);
                    break;
                case 2:
                case 4:
                    points[0] = new PointF(_offsetX , _offsetY);
                    points[1] = new PointF(rectangle.Width -degree+ _offsetX , _offsetY);
                    points[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                    points[3] = new PointF(degree + _offsetX , rectangle.Height  + _offsetY);
                    break;
            }
            // The four edges are added in corner order, so the figure runs back to the first
            // corner before it is closed.
            path.AddLine(points[0],points[1]);
            path.AddLine(points[1],points[2]);
            path.AddLine(points[2],points[3]);
            path.AddLine(points[3],points[0]);
            path.CloseFigure();
            return path;
        }
        internal override RectangleF TextRect(RectangleF rectText)
        {
            // The slant is measured on the shape's own size at _x/_y, not on rectText, so it
            // matches the drawn outline.
            RectangleF br=new RectangleF(_x,_y,_shape.OriginalRect.Width,_shape.OriginalRect.Height);
            float degree;
            if(_shape.Geometry!=null)
            {
                if(_shape.Geometry.AdjustValues.Count>0)
                {
                    degree=Math.Min(br.Width,br.Height)*Convert.ToSingle(_shape.Geometry.AdjustValues[0])/Proportion;
                }
                else
                {
                    degree=Math.Min(br.Width,br.Height)*(23958f/Proportion);
                }
            }
            else
            {
                degree=Math.Min(br.Width,br.Height)*(23958f/Proportion);
            }
            // Each side is inset by 8% of the text size plus half the slant scaled by 0.84. For a
            // 100 by 50 text box and a slant of 20, the inset is 8 + 8.4 = 16.4 horizontally and 4
            // + 8.4 = 12.4 vertically, and the width and height are br's minus twice those
            // amounts.
            float to= 0.08f; ;
            float x = rectText.Width * to;
            float y = rectText.Height * to;
            // Without a slant, only the 8% margin is applied, to rectText itself, and br is not
            // used.
            if (degree <= 0)
            {
                return new RectangleF(rectText.X + x, rectText.Y + y, rectText.Width - 2 * x, rectText.Height - 2 * y);

            }
            rectText.X = br.X + x + degree / 2 * (1 - 2 * to);
            rectText.Y = br.Y + y + degree / 2 * (1 - 2 * to);;
            rectText.Width = br.Width-2 * (x + degree / 2 * (1 - 2 * to));
            rectText.Height =  br.Height-2 * (y + degree / 2 * (1 - 2 * to));
            return rectText;
        }
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float x1 = r.X;
            float y1 = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;

            float cx = x1 + r.Width / 2;
            float cy = y1 + r.Height / 2;

            float widthRate = r.Width;
            float heightRate = r.Height;
            // Unlike the drawing path, this ratio multiplies the smaller side directly with no
            // division by Proportion, and a ShapeAdjustValues entry replaces the default.
            float shap = Math.Min(widthRate, heightRate) * 0.23958f;
            if(geometry!=null)
            {
                if(geometry.ShapeAdjustValues.Count>0)
                {
                    shap = (float)(Math.Min(widthRate, heightRate) * geometry.ShapeAdjustValues[0].Value);
                }
            }
            // From the top centre, the points are the top-edge midpoint, the right-edge middle,
            // the bottom-edge midpoint, the bottom centre and the left-edge middle. For a 100 by
            // 50 box at the origin with shap 12, they are (50,0), (56,0), (94,25), (44,50),
            // (50,50), (6,25).
            PointF[] pPts = new PointF[6];
            pPts[0] = new PointF(cx, y1);
            pPts[1] = new PointF(x1 + (widthRate + shap) / 2, y1);
            pPts[2] = new PointF(x1 + widthRate - shap / 2, cy);
            pPts[3] = new PointF(x1 + (widthRate - shap) / 2, y2);
            pPts[4] = new PointF(cx, y2);
            pPts[5] = new PointF(x1 + shap / 2, pPts[2].Y);

            // When the slant exceeds half the width, the top edge no longer spans the centre
            // column. Points 0 and 4 then move inward by height*(1 - width/shap/2). With width 40,
            // height 100 and shap 40, both move 50 and meet at the centre.
            if (shap > widthRate / 2)
            {
                float toWidth = heightRate * (1 - widthRate / shap / 2);
                pPts[0].Y += toWidth;
                pPts[4].Y -= toWidth;
            }
            return pPts;
        }

    }
}
