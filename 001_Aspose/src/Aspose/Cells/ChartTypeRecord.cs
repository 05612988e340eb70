/*
 * A two-byte chart record with tag 4122 whose first data byte marks stacked (1) or 100-percent
 * stacked (3) area charts.
 */
using Aspose.Cells.Charts;

namespace Aspose.Cells
{
	internal sealed class ChartTypeRecord : TaggedBlock
	{
		internal ChartTypeRecord()
		{
			SetTag(4122);
			SetSize(2);
			Data = new byte[2];
		}

		internal void SetChartTypeFlags(ChartType type)
		{
			// Other chart types leave the byte unchanged, which is 0 for a new record.
			switch (type)
			{
			case ChartType.AreaStacked:
			case ChartType.Area3DStacked:
				Data[0] = 1;
				break;
			case ChartType.Area100PercentStacked:
			case ChartType.Area3D100PercentStacked:
				Data[0] = 3;
				break;
			}
		}
	}
}
