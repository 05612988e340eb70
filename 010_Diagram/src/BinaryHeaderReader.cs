/*
 * Reads a fixed 22-byte little-endian header through a BinaryReader, rejects it with
 * InvalidOperationException when the stored checksum does not match, then reports its box size and
 * inch value.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class BinaryHeaderReader
{
	private uint key;
	private short handle;
	private short left;
	private short top;
	private short right;
	private short bottom;
	private short inch;
	private uint reserved;
	private short checksum;

	internal BinaryHeaderReader()
	{
	}

	internal void Read(BinaryReader reader)
	{
		key = reader.ReadUInt32();
		handle = reader.ReadInt16();
		left = reader.ReadInt16();
		top = reader.ReadInt16();
		right = reader.ReadInt16();
		bottom = reader.ReadInt16();
		inch = reader.ReadInt16();
		reserved = reader.ReadUInt32();
		checksum = reader.ReadInt16();
		VerifyChecksum();
	}

	/// <summary>
	/// The checksum is the XOR of the ten 16-bit words before it, with each 32-bit field split into
	/// its low and high halves; key 0x00010002 adds 0x0002 and then 0x0001.
	/// </summary>
	private void VerifyChecksum()
	{
		short sum = 0;
		sum ^= (short)key;
		sum ^= (short)((key & 0xFFFF0000) >> 16);
		sum ^= handle;
		sum ^= left;
		sum ^= top;
		sum ^= right;
		sum ^= bottom;
		sum ^= inch;
		sum ^= (short)reserved;
		sum ^= (short)((reserved & 0xFFFF0000) >> 16);
		if (sum != checksum)
		{
			throw new InvalidOperationException(StringTable.GetString2(-231350387));
		}
	}

	internal bool HasArea()
	{
		return right - left > 0 && bottom - top > 0;
	}

	/// <summary>
	/// The origin is always 0,0; left 10 and right 110 give width 100.
	/// </summary>
	internal RectangleF GetBounds()
	{
		return new RectangleF(0, 0, right - left, bottom - top);
	}

	internal int GetResolution()
	{
		return inch;
	}
}
