/*
 * Writes a 2-byte BIFF record (identifier 0x00D8) packing a range group's auto-start, auto-end and
 * group-by settings into byte 0.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxRngRecord.
	/// </summary>
	internal class SxRngRecord : BIFFRecord
	{
		internal SxRngRecord(CacheRangeGroupPr range)
		{
			Identifier = 0x00D8;
			Length = 2;
			data = new Byte[2];
			byte b = 0;
			if(range._isAutoStart)b |= 0x01;
			if(range._isAutoEnd)b |= 0x02;

			int byValue = PivotUtil.FromPivotGroupByType(range._ByType);
			// The group-by value sits above the two auto bits. For example, auto start with value
			// 3 gives 1 | 3<<2 = 0x0D. Byte 1 stays zero.
			b |= (byte)(byValue << 2);

			data[0] = b;
		}
	}
}
