/*
 * Builds a tag-253, 10-byte block: c at bytes 0–1, the low byte of e at 2, g at 4–5 and i at 6–9.
 * Byte 3 stays zero.
 */
using System;

internal sealed class PackedRangeRecord : TaggedBlock
{
	internal PackedRangeRecord(ushort c, ushort e, ushort g, uint i)
	{
		base.SetTag(253);
		base.SetSize(10);
		this.Data = new byte[10];
		Array.Copy(BitConverter.GetBytes(c), 0, this.Data, 0, 2);
		this.Data[2] = (byte)e;
		Array.Copy(BitConverter.GetBytes(g), 0, this.Data, 4, 2);
		Array.Copy(BitConverter.GetBytes(i), 0, this.Data, 6, 4);
	}
}
