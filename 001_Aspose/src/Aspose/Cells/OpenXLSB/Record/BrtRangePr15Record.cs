/*
 * Writes a range's source name from offset 4 with identifier 2116. SourceName is read for sizing,
 * so it must not be null here.
 */
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtRangePr15Record : XlsbRecord
	{
		internal BrtRangePr15Record(RangePr15 pr15)
		{
			identifier = 2116;
			int num = 8 + pr15.SourceName.Length * 2;
			data = new byte[num];
			int offset = 4;
			XlsbHelper.WriteXLNullableWideString(data, offset, pr15.SourceName);
		}
	}
}
