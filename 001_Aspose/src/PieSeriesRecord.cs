/*
 * Builds a 6-byte record with tag 0x1019 from a series group: two 16-bit values from bncj and
 * bnct, then a flag byte. Byte 5 stays zero.
 */
using System;

internal sealed class PieSeriesRecord : TaggedBlock
{
	internal PieSeriesRecord(SeriesGroup3 column)
	{
		this.SetTag((short)4121/* 0x1019 */);
		this.SetSize((short)6);
		this.Data = new byte[6];
		Array.Copy(System.BitConverter.GetBytes((ushort)column.bncj()), 0, this.Data, 0, 2);
		Array.Copy(System.BitConverter.GetBytes((ushort)column.bnct()), 0, this.Data, 2, 2);
		// The flag byte starts at 2. Bit 0 is set when bncu is true, and bit 1 is cleared when
		// bncy is false, so true/false gives 1.
		this.Data[4] = 2;
		if (column.bncu())
		{
			this.Data[4] |= 1;
		}
		if (!column.bncy())
		{
			this.Data[4] &= 253;
		}
	}
}
