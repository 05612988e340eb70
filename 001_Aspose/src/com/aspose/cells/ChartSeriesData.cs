/*
 * Plain holder for a series' name, reference string and list of numeric values.
 */
using System.Collections.Generic;

namespace com.aspose.cells
{
	internal sealed class ChartSeriesData
	{
		internal string Name;

		internal string Reference;

		internal List<double> Values;

		public ChartSeriesData()
		{
		}
	}
}
