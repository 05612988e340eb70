/*
 * Writes a tuple set header item with identifier 1030: a presence mask byte at offset 4, then the
 * unique name and hierarchy name when present.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtSXTupleSetHeaderItemRecord : XlsbRecord
	{
		internal BrtSXTupleSetHeaderItemRecord(TupleSetHeader header)
		{
			identifier = 1030;
			int num = 5;
			// Bit 1 marks the unique name and bit 2 the hierarchy name. With neither present, the
			// record is just 5 bytes and its mask is 0.
			int num2 = 0;
			if (header.uniqueName != null)
			{
				num += 4 + header.uniqueName.Length * 2;
				num2 |= 1;
			}
			if (header.hierarchyName != null)
			{
				num += 4 + header.hierarchyName.Length * 2;
				num2 |= 2;
			}
			data = new byte[num];
			data[4] = (byte)num2;
			int pos = 5;
			if (header.uniqueName != null)
			{
				pos = XlsbHelper.WriteXLWideString(data, pos, header.uniqueName);
			}
			if (header.hierarchyName != null)
			{
				pos = XlsbHelper.WriteXLWideString(data, pos, header.hierarchyName);
			}
		}
	}
}
