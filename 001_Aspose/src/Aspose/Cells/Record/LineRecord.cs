/*
 * Builds the 2-byte line chart record. Its first byte is 1 for stacked and 3 for 100% stacked
 * types, with or without markers; any other chart type leaves it 0.
 */
using Aspose.Cells.Charts;


namespace Aspose.Cells.Record
{
	internal class LineRecord : BIFFRecord
	{
		internal LineRecord()
		{
			Identifier = XlsRecordConstants.TYPE_LINE;
			Length = 2;
			data = new byte[2];
		}

		internal void SetLineType(ChartType type)
		{
			switch (type)
			{
                case ChartType.LineStacked:
                case ChartType.LineStackedWithDataMarkers:
					data[0] = 0x1;
                    break;
                case ChartType.Line100PercentStacked:
                case ChartType.Line100PercentStackedWithDataMarkers:
					data[0] = 0x3;
                    break;
			}
		}
	}
}
