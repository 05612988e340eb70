/*
 * Packs a cell's start index, kind and end index into a fixed 12-byte record of type 378.
 */
using System;

internal sealed class BinaryPayloadRecord : RecordBase
{
	public BinaryPayloadRecord(CellRecord5 cell)
	{
		RecordType = 378;
		Data = new byte[12];
		// Layout: start index at bytes 0 to 3, kind at byte 4, end index at bytes 8 to 11, all in
		// the platform's byte order; bytes 5 to 7 stay zero.
		Array.Copy(BitConverter.GetBytes(cell.StartIndex), 0, Data, 0, 4);
		Data[4] = (byte)cell.Kind;
		Array.Copy(BitConverter.GetBytes(cell.EndIndex), 0, Data, 8, 4);
	}
}
