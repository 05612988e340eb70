/*
 * Builds the 2-byte chart area record. Its flags byte is 0x01 for stacked and 0x03 for 100%
 * stacked area types, in 2-D or 3-D, and 0 for any other type.
 */
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents AREA excel biff record.
	/// </summary>
	internal class AreaRecord : BIFFRecord
	{
		internal AreaRecord()
		{
			Identifier = 0x101A;
			Length = 2;
			data = new byte[Length];
		}

		internal void SetAreaInfo(ChartType type)
		{
			switch (type)
			{
				case ChartType.AreaStacked:
				case ChartType.Area3DStacked:
					data[0] = 0x01;
					break;
				case ChartType.Area100PercentStacked:
				case ChartType.Area3D100PercentStacked:
					data[0] = 0x03;
					break;
			}
		}
	}
}
