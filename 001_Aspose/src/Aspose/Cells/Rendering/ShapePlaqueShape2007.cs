/*
 * Draws a plaque: a rectangle whose four corners are cut by inward quarter circles of radius sp,
 * which CalcSp derives from the first adjust value or a default. TextRect shrinks the text area by
 * an amount based on the same radius, so the text stays clear of the notches.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapePlaqueShape2007 : BaseShape
    {
        internal ShapePlaqueShape2007(AbstractGraphics g,float x,float y,ShapeShape2007 shape):base(g,x,y,shape)
        {
        }
        /// <summary>
        /// The radius is the smaller side times the adjust value divided by Proportion, or 16.5% of
        /// the smaller side by default. A 100 by 60 box gives 9.9.
        /// </summary>
        private float CalcSp(RectangleF rectangle)
        {
             float min=Math.Min(rectangle.Width,rectangle.Height);
            if(_shape.Geometry!=null && _shape.Geometry.AdjustValues.Count>0)
            {
                return min*Convert.ToSingle(_shape.Geometry.AdjustValues[0])/Proportion;
            }
            else
                return min*0.165f;
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath p=new GraphicsPath();
            PointF[] points=new PointF[8];
            float sideLength;
            float sp=CalcSp(rectangle);
            // A zero or negative radius falls back to a plain rectangle.
            if(sp<=0)
            {
                p.AddRectangle(rectangle);
                p.CloseFigure();
                return p;
            }
            sideLength=sp*2;
            SizeF size=new SizeF(sideLength,sideLength);
            // Moving the rectangle to -sp from the offsets makes the 2sp square centred on the
            // top-left corner. Right and Bottom now also sit sp before the far corners, so the
            // later arcs are centred on those corners too. Only X and Y change here, so the corner
            // points below still use the true width and height.
            rectangle.X=-sp+ _offsetX;
            rectangle.Y=-sp+ _offsetY;
            RectangleF rf=new RectangleF(rectangle.Location,size);
            points[0]=new PointF(sp+_offsetX,_offsetY);
            points[1]=new PointF(rectangle.Width-sp+_offsetX,_offsetY);
            points[2]=new PointF(rectangle.Width +_offsetX,sp+_offsetY);
            points[3]=new PointF(rectangle.Width +_offsetX,rectangle.Height-sp +_offsetY);
            points[4]=new PointF(rectangle.Width-sp +_offsetX,rectangle.Height  +_offsetY);
            points[5]=new PointF(sp +_offsetX,rectangle.Height +_offsetY);
            points[6]=new PointF(_offsetX,rectangle.Height-sp +_offsetY);
            points[7]=new PointF(_offsetX,sp +_offsetY);
            p.AddLine(points[6],points[7]);
            // Each arc sweeps -90 degrees, bending into the shape. This one runs from the left
            // edge at sp to the top edge at sp, joining the lines before and after it.
            p.AddArc(rf,90,-90);
            p.AddLine(points[0],points[1]);
            rf.X=rectangle.Right;
            p.AddArc(rf,180,-90);
            p.AddLine(points[2],points[3]);
            rf.Y=rectangle.Bottom;
            p.AddArc(rf,270,-90);
            p.AddLine(points[4],points[5]);
            rf.X=rectangle.Left;
            p.AddArc(rf,360,-90);
            p.AddLine(points[6],points[7]);
            return p;
        }
        internal override RectangleF TextRect(RectangleF rectText)
        {
            float sp=CalcSp(rectText);
            // The inset is sp times the square root of 2 over 2, about 7.0 for an sp of 9.9. sp is
            // recomputed from rectText, so it follows the text box size, not the shape's.
            float offset=(float)Math.Sqrt(2)*sp/2;
            rectText.X+=offset;
            rectText.Y+=offset;
            rectText.Width-=2*offset;
            rectText.Height-=2*offset;
            return base.TextRect(rectText);
        }
    }
}
