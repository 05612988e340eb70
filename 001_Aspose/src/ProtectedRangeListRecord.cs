/*
 * Serializes a ProtectedRange into a record of type 536: a 2-byte value, a cell-area list and a
 * string.
 */
using System;
using Aspose.Cells;

internal sealed class ProtectedRangeListRecord : RecordBase
{
	internal ProtectedRangeListRecord(ProtectedRange range)
	{
		this.syh = 536;
		// Example: two areas and name "Ab" give 6+32+4+4+4 = 50 bytes.
		int size = 6 + range.cgvg.Count * 16;
		size += 4 + range.Name.Length * 2 + 4;
		this.syg = new byte[size];
		int offset = 0;
		Array.Copy(BitConverter.GetBytes(range.cgvm()), 0, this.syg, offset, 2);
		offset += 2;
		BinaryRecordCodec.WriteCellAreaList(range.cgvg, this.syg, offset);
		offset += 4 + range.cgvg.Count * 16;
		offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, range.Name);
	}
}
