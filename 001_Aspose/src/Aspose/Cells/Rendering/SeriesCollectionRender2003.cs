using System;
using System.Collections;
using System.Collections.Generic;
#if USING_FORMS
using Aspose.Cells.Charts;
#endif

namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// SeriesRender 集合
    ///</summary>
	internal class SeriesCollectionRender2003 : SeriesCollectionRender
	{
        #region Constructors

        internal SeriesCollectionRender2003(ChartRender chart) : base(chart)
        {
            categoryLabels = new List<CategoryLabelRender>();
            category2Labels = new List<CategoryLabelRender>();
        }

        #endregion

        #region Methods

        internal SeriesRender2003 GetInternalSeries(int index)
        {
            return ((SeriesRender2003)this.InnerList[index]);
        }

        public override SeriesRender Add(ChartTypeChart seriesType)
        {
            SeriesRender2003 newSeries = new SeriesRender2003((ChartRender2003)chart, this, seriesType);
            newSeries.DisplayOrder = this.Count;
            newSeries.ID = this.Count;
            newSeries.SeriesIndex = this.Count;

            this.InnerList.Add(newSeries);
            return newSeries;
        }

        /// <summary>
        /// Add a series to collection.
        /// </summary>
        /// <param name="series"></param>
        /// <returns></returns>
        internal int Add(SeriesRender2003 series)
        {
            int orgCount = InnerList.Count;

            if (series.NSeries == null)
            {
                series.NSeries = this;
            }
            series.Chart = (ChartRender2003)this.chart;
            this.InnerList.Add(series);
            return InnerList.Count - 1;
        }

        public void Insert(int index, SeriesRender2003 aSeries)
        {
            if (aSeries.NSeries == null)
            {
                aSeries.NSeries = this;
            }
            aSeries.Chart = (ChartRender2003)this.chart;
            this.InnerList.Insert(index, aSeries);
        }

        /// <summary>
        /// Return the max points count in series collection
        /// </summary>
        /// <returns></returns>
        internal int GetMaxPointsCount()
        {
            ArrayList array = new ArrayList();
            for (int i = 0; i < Count; i++)
            {
                array.Add(this[i].Points.Count);
            }
            array.Sort();
            if (array.Count == 0)
                return 0;
            return (int)array[array.Count - 1];
        }

        internal override ArrayList GetTrendlines()
        {
            ArrayList list = new ArrayList();

            ArrayList seriesOrder = ((ChartRender2003)chart).NSeriesInternal.GetSeriesByOrder();
            for (int i = 0; i < seriesOrder.Count; i++)
            {
                SeriesRender2003 aSeries = ((SeriesRender2003)seriesOrder[i]);
                list.AddRange(aSeries.TrendlinesInternal.GetTrendlinesByOrder());
            }
            return list;
        }

        #endregion

    }
}
