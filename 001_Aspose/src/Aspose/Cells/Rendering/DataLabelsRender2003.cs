/*
 * Renders data labels for 2003-style charts: the constructor wraps the chart, parent and frame
 * type in a ChartFrameRender2003, and the override finds the owning series from that frame's
 * parent.
 */
using Aspose.Cells.Charts;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 数据标签2003
    /// </summary>
    internal class DataLabelsRender2003 : DataLabelsRender
    {
        #region Fields
        /// <summary>
        /// 数据标签的默认框架外形。
        /// </summary>
        internal RectangleF DefaultOutSideRect;


        #endregion

        #region DataLabelsRender2003
        internal DataLabelsRender2003(ChartRender2003 chart, Object parent, AreaParentTypeChart frameType)
        {
            this.chartFrame = new ChartFrameRender2003(chart, parent, frameType);

        }


        #endregion

        #region Properties

        /// <summary>
        /// 绘制区域帧
        /// </summary>
        internal ChartFrameRender2003 ChartFrameInternal
        {
            get
            {
                // The constructor stores a ChartFrameRender2003 in chartFrame, so this cast
                // matches what it set.
                return (ChartFrameRender2003)chartFrame;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The parent may be a series or a single point; for a point the series is reached through
        /// its point collection, and any other parent gives null.
        /// </summary>
        protected override SeriesRender GetSeriesChartByParent()
        {
            SeriesRender aSeries = null;
            if (chartFrame.Parent is SeriesRender2003)
            {
                aSeries = (SeriesRender2003)chartFrame.Parent;
            }
            else if (chartFrame.Parent is ChartPointRender2003)
            {
                aSeries = ((ChartPointRender2003)chartFrame.Parent).ChartPoints.ASeries;
            }
            return aSeries;
        }

        #endregion
    }
}
