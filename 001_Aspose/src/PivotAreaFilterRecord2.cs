/*
 * Builds a 15-byte record of type 1165 from a pivot area filter. The field index goes at offset 4,
 * the area id at 8, the filter type at 12, and the selected flag in bit 0 of byte 14. Bytes 0 to 3
 * stay zero.
 */
using System;
using Aspose.Cells.Pivot;

internal sealed class PivotAreaFilterRecord2 : RecordBase
{
	internal PivotAreaFilterRecord2(PivotAreaFilter filter)
	{
		RecordType = 1165;
		Data = new byte[15];
		Array.Copy(BitConverter.GetBytes(filter.GetFieldIndex()), 0, Data, 4, 2);
		if (filter.GetFieldIndex() == 65534)
		{
			Data[6] = byte.MaxValue;
			Data[7] = byte.MaxValue;
		}
		if (filter.Area != null)
		{
			Array.Copy(BitConverter.GetBytes(filter.Area.GetId()), 0, Data, 8, 4);
		}
		Array.Copy(BitConverter.GetBytes((int)filter.FilterType), 0, Data, 12, 2);
		byte flags = 0;
		if (filter.Selected)
		{
			flags |= 1;
		}
		Data[14] = flags;
	}
}
