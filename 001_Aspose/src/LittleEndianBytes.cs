/// <summary>
/// Reads and writes unsigned integers least significant byte first. It handles 16, 24 and 32 bits,
/// arrays of 32-bit values at a four-byte stride, and 56-bit values as a low 32-bit word followed
/// by a 24-bit high part. For example, bytes 0x34 0x12 read as 0x1234.
/// </summary>
internal static class LittleEndianBytes
{
	internal static uint ReadUInt16(byte[] buffer, int offset)
	{
		// Incrementing offset changes only the local copy, so the caller's offset is untouched.
		return (uint)(buffer[offset] | (buffer[++offset] << 8));
	}

	internal static uint ReadUInt24(byte[] buffer, int offset)
	{
		int low = buffer[offset] | (buffer[++offset] << 8);
		return (uint)(low | (buffer[++offset] << 16));
	}

	internal static uint ReadUInt32(byte[] buffer, int offset)
	{
		int low = buffer[offset] | (buffer[++offset] << 8);
		int mid = low | (buffer[++offset] << 16);
		return (uint)(mid | (buffer[++offset] << 24));
	}

	internal static void ReadUInt32Array(byte[] buffer, int offset, uint[] values, int start, int count)
	{
		for (int i = 0; i < count; i++)
		{
			values[start + i] = ReadUInt32(buffer, offset + i * 4);
		}
	}

	internal static void WriteUInt24(uint value, byte[] buffer, int offset)
	{
		buffer[offset] = (byte)value;
		buffer[++offset] = (byte)(value >> 8);
		buffer[++offset] = (byte)(value >> 16);
	}

	internal static void WriteUInt32(uint value, byte[] buffer, int offset)
	{
		buffer[offset] = (byte)value;
		buffer[++offset] = (byte)(value >> 8);
		buffer[++offset] = (byte)(value >> 16);
		buffer[++offset] = (byte)(value >> 24);
	}

	internal static void WriteUInt32Array(uint[] values, int start, int count, byte[] buffer, int offset)
	{
		for (int i = 0; i < count; i++)
		{
			WriteUInt32(values[start + i], buffer, offset + i * 4);
		}
	}

	/// <summary>
	/// Writes seven bytes from offset and drops any bits above the 56th.
	/// </summary>
	internal static void WriteUInt56(ulong value, byte[] buffer, int offset)
	{
		WriteUInt32((uint)value, buffer, offset);
		WriteUInt24((uint)(value >> 32), buffer, offset + 4);
	}
}
