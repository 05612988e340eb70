/*
 * Writes primitive values to a stream through a BinaryWriter. The multi-byte integer writers first
 * pass values through BitUtils helpers, because BinaryWriter itself writes little-endian, so those
 * helpers decide the byte order on the stream. WriteUInt16 writes the high byte first, directly.
 * WriteFixed builds on WriteInt16.
 */
using System;
using System.IO;

internal sealed class BinaryPrimitiveWriter
{
	private readonly BinaryWriter writer;

	public BinaryPrimitiveWriter(Stream stream)
	{
		writer = new BinaryWriter(stream);
	}

	internal Stream GetStream()
	{
		return writer.BaseStream;
	}

	public void WriteInt32(int value)
	{
		writer.Write(BitUtils.ReverseBytesInt(value));
	}

	[CLSCompliant(false)]
	public void WriteUInt32(uint value)
	{
		// The cast to int keeps the bit pattern, so a large uint still writes as the same four
		// bytes.
		writer.Write((int)BitUtils.ReverseBytesUInt(value));
	}

	public void WriteInt16(int value)
	{
		// Casting to short drops the upper 16 bits of value.
		writer.Write(BitUtils.ReverseBytesShort((short)value));
	}

	public void WriteByte(byte value)
	{
		writer.Write(value);
	}

	public void WriteBytes(byte[] buffer, int offset, int count)
	{
		writer.Write(buffer, offset, count);
	}

	public void WriteBytes(byte[] buffer)
	{
		writer.Write(buffer, 0, buffer.Length);
	}

	public void Flush()
	{
		writer.Flush();
	}

	/// <summary>
	/// Writes 16.16 fixed point: 1.5 gives 0x0001 then 0x8000. Returns the 4 bytes written.
	/// </summary>
	public int WriteFixed(float value)
	{
		// Floor also applies to negative values: -1.25 writes 0xFFFE (-2), then a fraction of
		// 0.75, which is 0xC000.
		WriteInt16((short)Math.Floor(value));
		WriteInt16((int)((value - Math.Floor(value)) * 65536d));
		return 4;
	}

	public int WriteUInt16(ushort value)
	{
		WriteByte((byte)(value >> 8));
		WriteByte((byte)value);
		return 2;
	}

	internal long GetPosition()
	{
		return writer.BaseStream.Position;
	}
}
