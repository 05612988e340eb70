/*
 * Writes a 12-byte tuple set record with identifier 1026. The first 4 bytes stay zero, followed by
 * the calculated member's row count and header count.
 */
using Aspose.Cells.Pivot;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtBeginSXTupleSetRecord : XlsbRecord
	{
		internal BrtBeginSXTupleSetRecord(PivotOlapCalculatedMember m)
		{
			identifier = 1026;
			data = new byte[12];
			Array.Copy(BitConverter.GetBytes(m.rows.Length), 0, data, 4, 4);
			Array.Copy(BitConverter.GetBytes(m.headers.Length), 0, data, 8, 4);
		}
	}
}
