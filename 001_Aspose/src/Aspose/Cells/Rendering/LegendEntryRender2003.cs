#if USING_FORMS
using Aspose.Cells.Charts;
#endif


namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// 图例的一项：图例标志+图例文字
    ///</summary>
    internal class LegendEntryRender2003 : LegendEntryRender
    {
        #region Constructor
		internal LegendEntryRender2003(ChartRender c, object parentFrame, int id) : base(c, parentFrame, id)
		{
		}

        #endregion

        #region Properties

        internal ChartRender2003 Chart
        {
            get
            {
                return (ChartRender2003)chart;
            }
        }

        internal SeriesRender2003 ASeries
        {
            get
            {
                return (SeriesRender2003)series;
            }
            set
            {
                series = value;
            }
        }

        internal TrendlineRender2003 TrendlineInternal
        {
            get
            {
                return (TrendlineRender2003)trendline;
            }
            set
            {
                trendline = value;
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// 转换为黑白显示
        /// </summary>
        internal override void SetBlackAndWhite()
        {
            this.fontColor = ChartUtil.ColorToGrayColor(this.fontColor);
            if (this.series != null)
            {
                series.Area.SetBlackAndWhite();
                series.LineInternal.SetBlackAndWhite();
            }
        }

        #endregion
    }
}
