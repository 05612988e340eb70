/*
 * Collects legend entries for 2003-style charts; Add builds each entry against the chart's own
 * legend and appends it, so entries sit in call order.
 */
namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// LegendEntrie 集合
    ///</summary>
    internal class LegendEntrieCollectionRender2003 : LegendEntrieCollectionRender
    {
        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        internal LegendEntrieCollectionRender2003(ChartRender chart) : base(chart)
        { 
        }

        #endregion

        #region Method
        internal override LegendEntryRender Add(int index)
        {
            ChartRender2003 chart = (ChartRender2003)this.chart;
            // The index passed to Add becomes the entry's id and is not checked against its list
            // position.
            LegendEntryRender2003 entry = new LegendEntryRender2003(chart, chart.LegendInternal, index);
            this.InnerList.Add(entry);

            return entry;
        }

        #endregion
    }
}
