/*
 * Builds the 11-byte record of type 251 for a pivot area filter: field index, reference id, area
 * type and a selected flag bit.
 */
using Aspose.Cells.Pivot;
using System;

internal sealed class PivotAreaFilterRecord3 : RecordBase
{
	internal PivotAreaFilterRecord3(PivotAreaFilter filter)
	{
		RecordType = 251;
		RecordData = new byte[11];
		Array.Copy(BitConverter.GetBytes(filter.GetFieldIndex()), 0, RecordData, 0, 2);
		// Field index 65534 also fills bytes 2 and 3 with 0xFF; otherwise they stay zero.
		if (filter.GetFieldIndex() == 65534)
		{
			RecordData[2] = byte.MaxValue;
			RecordData[3] = byte.MaxValue;
		}
		if (filter.Reference != null)
		{
			Array.Copy(BitConverter.GetBytes(filter.Reference.GetId()), 0, RecordData, 4, 4);
		}
		Array.Copy(BitConverter.GetBytes((int)filter.AreaType), 0, RecordData, 8, 2);
		byte flags = 0;
		if (filter.Selected)
		{
			flags = (byte)(flags | 1);
		}
		RecordData[10] = flags;
	}
}
