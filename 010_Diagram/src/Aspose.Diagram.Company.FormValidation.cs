/*
 * Writes integers through BinaryWriter, which always writes little-endian, after passing each
 * multi-byte value through a swap helper. Single bytes and byte ranges go through unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;

internal sealed class BlockWriter2
{
	private readonly BinaryWriter writer;

	public BlockWriter2(Stream stream)
	{
		this.writer = new BinaryWriter(stream);
	}

	public Stream GetStream()
	{
		return this.writer.BaseStream;
	}

	public void WriteInt32(int value)
	{
		this.writer.Write(BitUtilities.SwapInt32(value));
	}

	[CLSCompliant(false)]
	public void WriteUInt32(uint value)
	{
		// The cast to int keeps the same 32 bits, so the unsigned value is written unchanged.
		this.writer.Write((int)BitUtilities.SwapUInt32(value));
	}

	public void WriteInt16(int value)
	{
		// Values outside the short range lose their upper bits in the cast, so 70000 becomes 4464.
		this.writer.Write(BitUtilities.SwapInt16((short)value));
	}

	public void WriteUInt16(ushort value)
	{
		this.writer.Write(DataConversionHelper.ReverseBytes(value));
	}

	public void WriteByte(byte value)
	{
		this.writer.Write(value);
	}

	public void WriteBytes(byte[] buffer, int offset, int count)
	{
		this.writer.Write(buffer, offset, count);
	}

	public void Flush()
	{
		this.writer.Flush();
	}
}
