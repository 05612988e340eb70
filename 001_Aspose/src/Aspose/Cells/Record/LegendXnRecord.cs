/*
 * Builds a 4-byte legend entry record: the low 16 bits of index, then a flag byte that is 0x1 when
 * the entry is deleted and 0x2 otherwise.
 */
using System;


namespace Aspose.Cells.Record
{
	internal class LegendXnRecord : BIFFRecord
	{
		internal LegendXnRecord(bool isDeleted, int index)
		{
			Identifier = XlsRecordConstants.TYPE_LEGENDXN;
			Length = 4;
			data = new byte[4];
			if (isDeleted)
			{
				data[2] |= 0x1;
			}
			else
			{
				data[2] = 0x2;
			}
			Array.Copy(BitConverter.GetBytes(index), 0, data, 0, 2);

		}
	}
}
