/*
 * Packs a dynamic filter into a 21-byte record of type 171. It holds the 4-byte converted filter
 * code at 0 and, at byte 4, a 1 when MaxValue exists. Value is a double at 5 and MaxValue a double
 * at 13, left as zeros when absent.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class DynamicFilterRecord : RecordBase
	{
		internal DynamicFilterRecord()
		{
			RecordType = 171;
		}

		internal void FillFromFilter(DynamicFilter filter)
		{
			Data = new byte[21];
			Array.Copy(BitConverter.GetBytes(FormatCodeConverter.DynamicFilterToCode(filter.DynamicFilterType)), 0, Data, 0, 4);
			if (filter.MaxValue != null)
			{
				Data[4] = 1;
			}
			Array.Copy(BitConverter.GetBytes((double)filter.Value), 0, Data, 5, 8);
			if (filter.MaxValue != null)
			{
				Array.Copy(BitConverter.GetBytes((double)filter.MaxValue), 0, Data, 13, 8);
			}
		}
	}
}
