/*
 * Creates a 4-byte tagged block whose data holds the value's low 16 bits, then the byte 100, then
 * a zero byte.
 */
using System;

internal sealed class ColumnInfoRecord2 : TaggedBlock
{
	internal ColumnInfoRecord2(int value)
	{
		SetTag(160);
		SetSize(4);
		base.Data = new byte[4];
		Array.Copy(BitConverter.GetBytes((ushort)value), 0, base.Data, 0, 2);
		base.Data[2] = 100;
	}
}
