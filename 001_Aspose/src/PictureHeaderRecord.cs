/*
 * Fills a fixed 88-byte record of type 343 from a range's cell area and position.
 */
using System;

internal sealed class PictureHeaderRecord : RecordBase
{
	internal PictureHeaderRecord(RangeReference range)
	{
		RecordType = 343;
		Data = new byte[88];
		int offset = 0;
		BinaryRecordCodec.WriteCellArea(range.Area, Data, offset);
		offset += 16;
		// Bytes 16, 32 and 60 each hold a 2 inside a four-byte slot. Bytes 24 to 31 are never
		// written.
		Data[offset] = 2;
		offset += 4;
		Array.Copy(BitConverter.GetBytes(range.Position()), 0, Data, offset, 4);
		offset += 12;
		Data[offset] = 2;
		offset += 4;
		this.FillBytes(offset, 24, byte.MaxValue);
		offset += 24;
		Data[offset] = 2;
		offset += 4;
		this.FillBytes(offset, 24, byte.MaxValue);
	}
}
