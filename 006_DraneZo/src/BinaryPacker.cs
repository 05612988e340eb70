/*
 * Writes integers and raw bytes to a stream through a single BinaryWriter. Each multi-byte value
 * first goes through the matching BitUtil reversal. Single bytes and byte ranges are written
 * unchanged.
 */
using System;
using System.IO;

internal sealed class BinaryPacker
{
	private readonly BinaryWriter writer;

	public BinaryPacker(Stream stream)
	{
		writer = new BinaryWriter(stream);
	}

	public Stream GetStream()
	{
		return this.writer.BaseStream;
	}

	public void WriteInt32(int value)
	{
		writer.Write(BitUtil.ReverseInt32(value));
	}

	[CLSCompliant(false)]
	public void WriteUInt32(uint value)
	{
		writer.Write(BitUtil.ReverseUInt32(value));
	}

	[CLSCompliant(false)]
	public void WriteUInt16(ushort value)
	{
		writer.Write(BitUtil.ReverseUInt16(value));
	}

	/// <summary>
	/// The int is cast to short before the reversal, so only its low 16 bits survive. For example,
	/// 70000 is written as 4464 (70000 − 65536).
	/// </summary>
	public void WriteInt16(int value)
	{
		writer.Write(BitUtil.ReverseInt16((short)value));
	}

	public void WriteByte(byte value)
	{
		writer.Write(value);
	}

	public void WriteBytes(byte[] buffer, int offset, int count)
	{
		writer.Write(buffer, offset, count);
	}

	public void Flush()
	{
		this.writer.Flush();
	}
}
