using System.Drawing;
using Aspose.Cells.Internal.Porting;
#if USING_FORMS
using Aspose.Cells.Charts;
#endif


namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 显示单位
    /// </summary>
    ///
    internal class DisplayUnitRender2003 : DisplayUnitRender
    {
        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="chart"></param>
        /// <param name="parent"></param>
        /// <param name="frameType"></param>
        internal DisplayUnitRender2003(ChartRender chart, object parent, AreaParentTypeChart frameType)
        {
            chartFrame = new ChartFrameRender2003((ChartRender2003)chart, parent, frameType);
            chartFrame.Area.Formatting = FormattingTypeChart.None;
        }

        #endregion

        #region Properties

        internal ChartFrameRender2003 ChartFrameInternal
        {
            get
            {
                return ((ChartFrameRender2003)(chartFrame));
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// 绘制显示单位
        /// </summary>
        internal void Render()
        {
            ChartRender2003 chart = this.ChartFrameInternal.Chart;
            if (this.DisplayUnitType != DisplayUnitTypeChart.None && IsShown)
            {
                AbstractGraphics graphics = chart.Graphics;

                ChartFrameRender2003 frame = this.ChartFrameInternal;

                frame.SetActualRect();

                Rectangle rect = frame.ActualRect;

                using (Brush brush = AreaHelperChart2003.GetAreaBrush(frame.AreaInternal, PalDrawingUtil.ToRectangleF(rect)))
                {
                    graphics.FillRectangle(brush, rect);
                }
                if (frame.BorderInternal.IsVisible)
                {
                    graphics.DrawRectangle(LineHelperChart2003.GetLinePen(frame.BorderInternal), rect);
                }


                if (this.IsStackedText || this.IsEaVertText)
                {
                    TextHelperChart2007.RenderText(graphics, frame.ActualRect,
                        Label, 255, frame.Font, frame.FontColor,
                        TextHorizontalAlignment, TextVerticalAlignment, VertType, TextDirection);
                }
                else
                {
                    TextHelperChart2007.RenderText(graphics, frame.ActualRect,
                        Label, Rotation, frame.Font, frame.FontColor,
                        TextHorizontalAlignment, TextVerticalAlignment, VertType, TextDirection);
                }
            }
        }

        internal Size GetDisplayUnitSize(SizeF layout, Rectangle plotAreaRect)
        {

            ChartRender2003 chart = this.ChartFrameInternal.Chart;
            ChartFrameRender2003 frame = this.ChartFrameInternal;


            Size retSize = new Size(0, 0);
            if (this.DisplayUnitType != DisplayUnitTypeChart.None
                && IsShown)
            {

                retSize = TextHelperChart2003.GetTextBorderSize(chart.Graphics, Label, Rotation,
                    frame.Font, layout,
                    TextHorizontalAlignment, TextVerticalAlignment,
                    chart.IsCallByPdf);
                frame.SetXScaleLength(plotAreaRect.Width);
                frame.SetYScaleLength(plotAreaRect.Height);

            }
            frame.DefaultRect.Size = retSize;
            return retSize;

        }

        #endregion
    }
}
