/*
 * Sorts SeriesChartPart items by ascending order value. Ties are broken by ascending index, and
 * equal pairs return 0.
 */
using System.Collections;

internal sealed class EntryComparer : IComparer
{
	public int Compare(object X, object Y)
	{
		SeriesChartPart obj = (SeriesChartPart)X;
		SeriesChartPart obj2 = (SeriesChartPart)Y;
		if (obj.GetOrder() > obj2.GetOrder())
		{
			return 1;
		}
		if (obj.GetOrder() == obj2.GetOrder())
		{
			if (obj.GetIndex() < obj2.GetIndex())
			{
				return -1;
			}
			if (obj.GetIndex() > obj2.GetIndex())
			{
				return 1;
			}
			return 0;
		}
		return -1;
	}
}
