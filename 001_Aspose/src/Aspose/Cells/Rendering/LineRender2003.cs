using System;
using System.Drawing;
using System.Drawing.Drawing2D;
#if USING_FORMS
using Aspose.Cells.Charts;
#endif
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// 线条
    ///</summary>
    internal class LineRender2003: LineRender
    {
		#region Constructor
        internal LineRender2003(ChartRender chart, LineParentTypeChart lineParentType)
            : base(chart, lineParentType)
        {
            this._color = System.Drawing.Color.Black;
        }

        internal LineRender2003(ChartRender chart)
            : base(chart, LineParentTypeChart.UnKnown)
        {
            this._color = System.Drawing.Color.Black;
        }
        #endregion

        #region Methods
        /// <summary>
        /// 画线条
        /// </summary>
        internal override void Paint(Rectangle rect)
        {
            RectangleF rectangle = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            Paint(rectangle);
        }
        internal override void Paint(RectangleF rect)
        {
            Paint(_chart.Graphics, rect);
        }

        internal void Paint(AbstractGraphics g, Rectangle rect)
        {
            RectangleF rectangle = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            Paint(g, rectangle);
        }

        /// <summary>
        /// 画线条
        /// </summary>
        /// <param name="g">指定拷贝矩形的图形上下文</param>
        /// <param name="rect">矩形框</param>
        internal void Paint(AbstractGraphics g, RectangleF rect)
        {
            if (IsDraw())
            {
                using (GarmenixPen pen = GetPen())
                {
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }
        }
        

        
        /// <summary>
        /// 得到Pen
        /// </summary>
        /// <returns>Get Line Pen</returns>
        internal GarmenixPen GetPen()
        {
            double weight = LineStyle.WeightPt;
            float width = (float)LineStyle.Width;

            GarmenixPen retPen = new GarmenixPen(Color, width);
		
            if(this.LineStyle.DashStyle == LineDashStyleTypeChart.Solid)
            {
                retPen.DashStyle = DashStyle.Solid;
            }
            else if(this.LineStyle.DashStyle == LineDashStyleTypeChart.Dash)
            {
                retPen.DashStyle = DashStyle.Custom;
                if (weight > 0 && weight < 1)
                {
                    double xi = LineStyle.WeightPt / 0.25;
                    
                    
                    if (xi < 1.1f)
                    {
                        xi += 1;
                    }
                    retPen.DashPattern = new Single[] { (float)(1 + xi), (float)xi };
                }
                else
                {
                    if (width < 2)
                    {
                        retPen.DashPattern = new float[]{19f,5};
                    }
                    else
                    {
                        retPen.DashPattern = new float[]{7,4};
                    }
                }
            }
            else if (this.LineStyle.DashStyle == LineDashStyleTypeChart.Dot)
            {
                retPen.DashStyle = DashStyle.Custom;
                if (width < 2)
                {
                    if (Chart.IsCallByPdf && width < 1.25)
                    {
                        retPen.DashPattern =new Single[]{3*width,1.2f*width};
                    }
                    else
                    {
                        retPen.DashPattern = new Single[] { 3, 1 };
                    }
                }
                else
                {
                    retPen.DashPattern = new Single[] { 2, 4 };
                }
            }
            else if (this.LineStyle.DashStyle == LineDashStyleTypeChart.DashDot)
            {
                retPen.DashStyle = DashStyle.Custom;
                if (width < 2)
                {
                    retPen.DashPattern = new float[] { 9, 6, 3, 6 };
                }
                else
                {
                    retPen.DashPattern = new float[] { 7, 4, 2, 4 };
                }
            }

            else if( this.LineStyle.DashStyle == LineDashStyleTypeChart.DashDotDot )
            {
                retPen.DashStyle = DashStyle.Custom;
                if (width < 2)
                {
                    retPen.DashPattern = new Single[]{9,3,3,3,3,3};
                }
                else
                {
                    retPen.DashPattern = new Single[] { 7, 4, 2, 4, 2, 4 };
                }
            }
            else if(this.LineStyle.DashStyle == LineDashStyleTypeChart.DarkGray)
            {
                
                Color foreColor = Color.Black;
                Color backColor = Color.White;
                retPen.Dispose();
                using (Brush brush = new GarmenixHatchBrush(HatchStyle.Percent70, foreColor, backColor))
                {
                    retPen = new GarmenixPen(brush, width);
                }
            }
            else if(this.LineStyle.DashStyle == LineDashStyleTypeChart.MediumGray)
            {
                
                Color foreColor =  Color.Black ;
                Color backColor = Color.White;
                retPen.Dispose();
                using (Brush brush = new GarmenixHatchBrush(HatchStyle.Percent50, foreColor, backColor))
                {
                    retPen = new GarmenixPen(brush, width);
                }
            }
            else if(this.LineStyle.DashStyle == LineDashStyleTypeChart.LightGray)
            {
                
                Color foreColor = Color.Black ;
                Color backColor = Color.White;
                retPen.Dispose();
                using (Brush brush = new GarmenixHatchBrush(HatchStyle.Percent25, foreColor, backColor))
                {
                    retPen = new GarmenixPen(brush, width);
                }
            }
            else
            {
                retPen.DashStyle = DashStyle.Solid;
            }
            return retPen;
		}
 
		#endregion
	}

}
