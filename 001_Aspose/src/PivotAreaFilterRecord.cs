using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

/// <summary>
/// Builds an 8-byte record with tag 242 from a pivot area filter. It holds four 16-bit fields in
/// BitConverter's machine byte order: cghj or a replacement axis value at offset 0, cghk at 2, the
/// count at 4, and cghl.lxt() at 6.
/// </summary>
internal sealed class PivotAreaFilterRecord : TaggedBlock
{
	internal PivotAreaFilterRecord(PivotAreaFilter filter)
	{
		SetTag(242);
		SetSize(8);
		Data = new byte[GetSize()];
		Array.Copy(BitConverter.GetBytes(filter.cghj), 0, Data, 0, 2);
		Array.Copy(BitConverter.GetBytes(filter.cghk), 0, Data, 2, 2);
		// A count of zero is written as 1, so the field is never 0.
		short count = (short)filter.cghq();
		if (count == 0)
		{
			count = 1;
		}
		Array.Copy(BitConverter.GetBytes(count), 0, Data, 4, 2);
		Array.Copy(BitConverter.GetBytes((ushort)filter.cghl.lxt()), 0, Data, 6, 2);
	}

	internal PivotAreaFilterRecord(PivotAreaFilter filter, PivotField field)
	{
		SetTag(242);
		SetSize(8);
		Data = new byte[GetSize()];
		short axis = (short)filter.cghj;
		// Only the value 8, and only when field is not null, is replaced: by 2 for a Column field,
		// by 1 for a field that is neither Column nor Row. A Row field keeps 8.
		if (axis == 8 && field != null)
		{
			if (field.cgkp == PivotFieldType.Column)
			{
				axis = 2;
			}
			else if (field.cgkp != PivotFieldType.Row)
			{
				axis = 1;
			}
		}
		Array.Copy(BitConverter.GetBytes(axis), 0, Data, 0, 2);
		Array.Copy(BitConverter.GetBytes(filter.cghk), 0, Data, 2, 2);
		short count = (short)filter.cghq();
		if (count == 0)
		{
			count = 1;
		}
		Array.Copy(BitConverter.GetBytes(count), 0, Data, 4, 2);
		Array.Copy(BitConverter.GetBytes((ushort)filter.cghl.lxt()), 0, Data, 6, 2);
	}
}
