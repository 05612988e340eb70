/*
 * Writes the active field list item with identifier 2134: its type byte at offset 4 and its name
 * from offset 8, with the other leading bytes left zero.
 */
using Aspose.Cells.Pivot;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtFieldListActiveItemRecord : XlsbRecord
	{
		internal BrtFieldListActiveItemRecord(FieldListActiveTabTopLevelEntity e)
		{
			identifier = 2134;
			int num = 8;
			num += 4 + e.Name.Length * 2;
			data = new byte[num];
			data[4] = e.Type;
			XlsbHelper.WriteXLWideString(data, 8, e.Name);
		}
	}
}
