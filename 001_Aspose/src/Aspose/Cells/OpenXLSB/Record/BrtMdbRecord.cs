/*
 * Writes a cell metadata block with identifier 51: a 4-byte count, then a 4-byte type index and
 * 4-byte value index per reference. Two references give 4 + 2 * 8 = 20 bytes, and an empty list
 * gives just the zero count.
 */
using Aspose.Cells.Metas;
using System;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtMdbRecord : XlsbRecord
	{
		public BrtMdbRecord(List<MetaRecordRef> d)
		{
			identifier = 51;
			int num = 4 + d.Count * 8;
			data = new byte[num];
			int num2 = 0;
			Array.Copy(BitConverter.GetBytes(d.Count), 0, data, num2, 4);
			num2 += 4;
			foreach (MetaRecordRef item in d)
			{
				Array.Copy(BitConverter.GetBytes(item.TypeIndex), 0, data, num2, 4);
				num2 += 4;
				Array.Copy(BitConverter.GetBytes(item.ValueIndex), 0, data, num2, 4);
				num2 += 4;
			}
		}
	}
}
