/*
 * Builds a type-376 record whose eight data bytes hold the span's RowStart and then its RowEnd,
 * four bytes each, in BitConverter's machine byte order.
 */
using System;

internal sealed class TimestampBlock : RecordBase
{
	public TimestampBlock(CellSpan span)
	{
		RecordType = 376;
		Data = new byte[8];
		Array.Copy(BitConverter.GetBytes(span.RowStart), 0, Data, 0, 4);
		Array.Copy(BitConverter.GetBytes(span.RowEnd), 0, Data, 4, 4);
	}
}
