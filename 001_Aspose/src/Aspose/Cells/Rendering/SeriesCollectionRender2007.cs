/*
 * Holds a chart's series renderers and answers questions across all of them. New series take their
 * display order, ID and series index from the current count. Helpers collect every trendline, find
 * the longest point list and work out how many colors the series need.
 */
#pragma warning disable 0282
namespace Aspose.Cells.Rendering
{
	internal class SeriesCollectionRender2007 : SeriesCollectionRender
	{
		internal SeriesCollectionRender2007(ChartRender chart) : base(chart)
		{
			categoryLabels = new System.Collections.Generic.List<CategoryLabelRender>();
			category2Labels = new System.Collections.Generic.List<CategoryLabelRender>();
		}

		internal SeriesRender2007 GetInternalSeries(int index)
		{
			return (SeriesRender2007)InnerList[index];
		}

		public override SeriesRender Add(ChartTypeChart seriesType)
		{
			SeriesRender2007 series = new SeriesRender2007((ChartRender2007)chart, this, seriesType);
			// All three values use the count before the add, so the first series gets 0 and the
			// second gets 1.
			series.DisplayOrder = Count;
			series.ID = Count;
			series.SeriesIndex = Count;
			InnerList.Add(series);
			return series;
		}

		/// <summary>
		/// Appends the series as is and leaves its indexes unchanged.
		/// </summary>
		internal void Add(SeriesRender2007 series)
		{
			InnerList.Add(series);
		}
		
		internal int GetMaxPointsCount()
		{
			// An empty collection yields 0.
			int maxCount = 0;
			for (int i = 0; i < Count; i++)
			{
				maxCount = System.Math.Max(maxCount, this[i].Points.Count);
			}
			return maxCount;
		}

		internal override System.Collections.ArrayList GetTrendlines()
		{
			System.Collections.ArrayList ret = new System.Collections.ArrayList();
			for (int i = 0; i < InnerList.Count; i++)
			{
				SeriesRender2007 cur = GetInternalSeries(i);
				for (int j=0;j<cur.TrendlinesInternal.Count;j++)
				{
					ret.Add(cur.TrendlinesInternal[j]);
				}

			}
			return ret;
		}

		internal int MaxColorCount
		{
			get
			{
				// Starts at the series count and rises to the highest SeriesIndex plus one, so two
				// series with indexes 0 and 4 give 5.
				int maxColorCount = InnerList.Count;
				foreach (SeriesRender2007 cur in InnerList)
				{
					if (cur.SeriesIndex + 1 > maxColorCount)
					{
						maxColorCount = cur.SeriesIndex + 1;
					}
					// A pareto line also reserves colors up to its ParetoLineFormatId plus one.
					if (cur.Type == ChartTypeChart.ParetoLine)
					{
						if (maxColorCount < cur.ParetoLineFormatId + 1)
						{
							maxColorCount = cur.ParetoLineFormatId + 1;
						}
					}

				}
				return maxColorCount;
			}
		}
	}
}
