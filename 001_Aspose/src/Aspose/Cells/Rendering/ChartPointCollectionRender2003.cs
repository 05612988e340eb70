/*
 * Holds the points of one series for the older chart format: it creates each point from a value,
 * links it back to the collection and initializes it. It also returns the points ordered by their
 * X values.
 */
using System.Collections;
namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Chart.ChartDataPoint
	/// Specifies formatting for a chart series
	/// </summary>
	internal class ChartPointCollectionRender2003 : ChartPointCollectionRender
	{

		/// <summary>
		/// Creates a new ChartPoints instance.
		/// </summary>
		internal ChartPointCollectionRender2003(ChartRender chart, SeriesRender aSeries) : base(chart, aSeries)
		{
		}

		internal SeriesRender2003 ASeries
		{
			get
			{
				return (SeriesRender2003) this.aSeries;
			}
		}

		public ChartPointRender2003 getInternalChartPoint(int index)
		{
			// An index outside 0 to Count - 1 returns null instead of throwing.
			if (index < 0 || index > Count - 1)
			{
				return null;
			}
			return (ChartPointRender2003) this.InnerList[index];
		}

		internal ChartRender2003 Chart
		{
			get
			{
				return (ChartRender2003) this.chart;
			}
		}

		private int Add(ChartPointRender2003 point)
		{
			InnerList.Add(point);
			// The back link is set before InitByType, so the point already belongs to this
			// collection when it initializes.
			point.ChartPoints = this;
			point.InitByType();
			return InnerList.Count - 1;
		}

		public override ChartPointRender Add(double yValues)
		{
			ChartPointRender2003 temp;
			temp = new ChartPointRender2003(chart, yValues);
			this.Add(temp);
			return temp;

		}

		/// <summary>
		/// for ScatterRender2003ChartRenderer
		/// </summary>
		/// <returns></returns>
		internal ArrayList GetPointsOrderByXValue()
		{
			ArrayList arrayList = new ArrayList();
			// Insertion sort: each point is inserted before the first stored point with a strictly
			// greater X value. Equal X values therefore keep their original order. Example: X
			// values 3, 1, 3 come out as 1, the first 3, then the second 3.
			for (int i = 0; i < InnerList.Count; i++)
			{
				ChartPointRender2003 point = (ChartPointRender2003) getInternalChartPoint(i);
				if (i == 0)
				{
					arrayList.Add(point);
				}
				else
				{
					bool bInsert = false;
					for (int j = 0; j < arrayList.Count; j++)
					{
						ChartPointRender2003 p = (ChartPointRender2003) arrayList[j];
						if (p.XValue > point.XValue)
						{
							arrayList.Insert(j, point);
							bInsert = true;
							break;
						}
					}
					if (!bInsert)
					{
						arrayList.Add(point);
					}
				}
			}
			return arrayList;
		}
	}
}
