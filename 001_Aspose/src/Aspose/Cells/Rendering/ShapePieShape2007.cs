/*
 * Draws an elliptical pie sector that fills the rectangle, with its start and end angles taken
 * from the first two adjust values, and places the text through SmartTextRect or an ellipse-based
 * fallback.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapePieShape2007 : BaseShape
    {
        internal ShapePieShape2007(AbstractGraphics g,float x,float y,ShapeShape2007 shape):base(g,x,y,shape)
        {
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
                float x=_offsetX;
                float y=_offsetY;
                float width=rectangle.Width;
                float height=rectangle.Height;
                GraphicsPath graphicsPath=new GraphicsPath();
                float startAngle=0;
                float endAngle=0;
                if(_shape.Geometry!=null)
                {
                    // With fewer than two adjust values, or no geometry, the default sector runs
                    // from 0 to 270 degrees.
                    if(_shape.Geometry.AdjustValues.Count>1)
                    {
                        // Dividing by 60000 gives the degrees AddPie takes. The first and second
                        // adjust values are both read once two are present.
                        startAngle=Convert.ToSingle(_shape.Geometry.AdjustValues[0])/60000; 
                        endAngle=Convert.ToSingle(_shape.Geometry.AdjustValues[1])/60000; 
                    }
                    else
                    {
                        startAngle=0;
                        endAngle=270;
                    }
                }
                else
                {
                    startAngle=0;
                    endAngle=270;
                }
                // AddPie takes a sweep, not an end angle. An end at or before the start wraps
                // around, so start 270 and end 90 sweep 180, and equal angles sweep a full 360.
                if(endAngle>startAngle)
                {
                    graphicsPath.AddPie(x,y,width,height,startAngle,endAngle-startAngle);
                }
                else
                {
                    graphicsPath.AddPie(x,y,width,height,startAngle,360 + endAngle-startAngle);
                }
                graphicsPath.CloseFigure();
                return graphicsPath;
        }
        /// <summary>
        /// If SmartTextRect does not supply the rectangle, the text rectangle comes from
        /// ShapeHelperShape2007.GetInnerRectOfEllipse on the whole text box, so the sector angles
        /// play no part in text placement.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            if (SmartTextRect(ref rectText))
                return rectText;

            return ShapeHelperShape2007.GetInnerRectOfEllipse(rectText);
        }
    }
}
