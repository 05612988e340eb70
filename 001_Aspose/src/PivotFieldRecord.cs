/*
 * Builds a record tagged 182 that holds six bytes per pivot field: the field's cgkq as a short,
 * two bytes of cgko.bhts, and a running index that starts at fields.cgln.
 */
using System;
using Aspose.Cells.Pivot;

internal sealed class PivotFieldRecord : TaggedBlock
{
	internal PivotFieldRecord()
	{
		SetTag(182);
	}

	internal void WriteFields(PivotFieldCollection fields)
	{
		SetSize((short)(fields.Count * 6));
		Data = new byte[GetSize()];
		int offset = 0;
		int index = fields.cgln;
		foreach (PivotField item in fields)
		{
			Array.Copy(BitConverter.GetBytes((short)item.cgkq), 0, Data, offset, 2);
			Array.Copy(BitConverter.GetBytes(item.cgko.bhts), 0, Data, offset + 2, 2);
			// Only the first two of the int's four bytes are copied, and on little-endian machines
			// these are its low bytes.
			Array.Copy(BitConverter.GetBytes(index++), 0, Data, offset + 4, 2);
			offset += 6;
		}
	}
}
