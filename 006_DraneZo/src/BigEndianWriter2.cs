/// <summary>
/// Writes integers most-significant byte first, straight to the StreamWriter's underlying stream
/// rather than through its character buffer. Each multi-byte write is a chain of single-byte
/// writes: WriteUInt16(0x1234) emits 0x12 then 0x34, WriteUInt24 emits three bytes, and WriteUInt64
/// writes the high 32 bits and then the low 32. The signed variants reuse the unsigned ones, so
/// only the low bits of the value are kept.
/// </summary>
internal sealed class BigEndianWriter2
{
	private System.IO.StreamWriter writer;

	public BigEndianWriter2(System.IO.StreamWriter writer)
	{
		this.writer = writer;
	}

	public System.IO.StreamWriter GetBaseWriter()
	{
		return writer;
	}

	public long GetPosition()
	{
		return writer.BaseStream.Position;
	}

	public void WriteByte(int value)
	{
		writer.BaseStream.WriteByte((byte)value);
	}

	public void WriteBytes(byte[] buffer)
	{
		WriteBytesRange(buffer, 0, buffer.Length);
	}

	public void WriteBytesRange(byte[] buffer, int offset, int count)
	{
		// The offset + count < 0 test catches int overflow of the sum, which would otherwise slip
		// past the upper-bound check.
		if (offset < 0 || count < 0 || offset + count < 0 || offset + count > buffer.Length)
		{
			throw new System.IndexOutOfRangeException();
		}
		writer.BaseStream.Write(buffer, offset, count);
	}

	public void WriteByteValue(byte value)
	{
		WriteByte(value);
	}

	public void WriteUInt16(int value)
	{
		WriteByte((byte)(value >> 8));
		WriteByte((byte)value);
	}

	public void WriteInt16(int value)
	{
		WriteUInt16(value);
	}

	public void WriteUInt24(int value)
	{
		WriteByte((byte)(value >> 16));
		WriteByte((byte)(value >> 8));
		WriteByte((byte)value);
	}

	public void WriteUInt32(long value)
	{
		WriteByte((byte)(value >> 24));
		WriteByte((byte)(value >> 16));
		WriteByte((byte)(value >> 8));
		WriteByte((byte)value);
	}

	public void WriteInt32(long value)
	{
		WriteUInt32(value);
	}

	public void WriteInt32Value(int value)
	{
		WriteUInt32(value);
	}

	public void WriteUInt64(long value)
	{
		WriteUInt32((value >> 32) & 0xFFFFFFFFL);
		WriteUInt32(value & 0xFFFFFFFFL);
	}
}
