/*
 * Sets up a 2003-style chart marker with its parent, a pixel size taken from the chart's
 * horizontal DPI, and its own area fill and border, which the two properties expose as their 2003
 * types.
 */
using System;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 标志
    /// </summary>
    internal class MarkerRender2003:MarkerRender
    {
        #region Constructors

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="chart"></param>
        /// <param name="parent"></param>
        internal MarkerRender2003(ChartRender2003 chart, Object parent)
        {
            this.parent = parent;
            float dpi;
            // Without a Graphics, 96 dpi is assumed.
            if (chart.Graphics==null)
            {
                dpi=96;
            }
            else
            {
                dpi=chart.Graphics.DpiX;
            }
            // Converts five points to pixels and rounds: at 96 dpi, 5*96/72 = 6.67, plus 0.5
            // truncates to 7.
            markerSize=(int)((5*dpi/72)+0.5f);
            area = new AreaRender2003(chart);
			border = new LineRender2003(chart);
        }
        #endregion

        #region Properties

        internal AreaRender2003 AreaInternal
        {
            get
            {
                return ((AreaRender2003)(area));
            }
        }


        internal LineRender2003 BorderInternal
        {
            get
            {
                return ((LineRender2003)(border));
            }
        }
        #endregion

    }
}
