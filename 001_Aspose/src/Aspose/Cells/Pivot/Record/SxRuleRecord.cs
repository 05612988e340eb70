/*
 * Writes a pivot area as a BIFF record (identifier 0x00F0): 8 bytes, or 12 when the area is
 * partial and carries row and column bounds.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	internal class SxRuleRecord : BIFFRecord
	{
		internal SxRuleRecord(PivotArea rule)
		{
			this.Identifier = 0x00F0;
			this.Length=8;

			if(rule.IsPartial)
			{
				Length += 4;
			}
			
			data=new byte[Length];

			data[0] = rule.Dim;
			// The field index is truncated to one byte.
			data[1] = (byte)rule.FieldIndex;

			Array.Copy(BitConverter.GetBytes(rule.Option), 0 , data , 2 , 2);
			// Bytes 4 and 5 stay zero. The filter count is 0 when _filters is null.
			if(rule._filters != null)
			{
				Array.Copy(BitConverter.GetBytes((ushort)rule._filters.Count), 0 , data , 6 , 2);
			}
			
			if(rule.IsPartial)
			{
				// Each bound is truncated to one byte, so values above 255 wrap.
				data[8] = (byte)rule.IrwFirst;
				data[9] = (byte)rule.IrwLast;
				data[10] = (byte)rule.IcolFirst;
				data[11] = (byte)rule.IcolLast;
			}
		}
	}
}
