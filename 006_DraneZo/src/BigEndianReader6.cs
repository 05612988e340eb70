/// <summary>
/// Reads big-endian integers and normalized float arrays from a stream by reading each value with
/// BinaryReader and reversing its bytes. The constructor rewinds the stream, so reading starts at
/// offset zero, and GetPosition and SetPosition move within that same stream.
/// </summary>
internal sealed class BigEndianReader6
{
	private System.IO.BinaryReader reader;
	public BigEndianReader6(System.IO.Stream stream)
	{
		// The stream must be seekable, because setting Position on a non-seekable stream throws.
		stream.Position = 0L;
		reader = new System.IO.BinaryReader(stream);
	}
	public byte ReadByte()
	{
		return reader.ReadByte();
	}
	public ushort ReadUInt16BigEndian()
	{
		return SwapBytes(reader.ReadUInt16());
	}
	public uint ReadUInt32BigEndian()
	{
		return SwapBytes(reader.ReadUInt32());
	}
	public ulong ReadUInt64BigEndian()
	{
		return SwapBytes(reader.ReadUInt64());
	}
	public byte[] ReadBytes(int count)
	{
		return reader.ReadBytes(count);
	}
	public float[] ReadUnitBytes(int count)
	{
		float[] array = new float[count];
		for (int i = 0; i < count; i++)
		{
			// Maps a byte from 0..255 to 0.0..1.0; for example, 128 gives about 0.502.
			array[i] = (float)(int)ReadByte() / 255f;
		}
		return array;
	}
	public float[] ReadUnitUInt16s(int count)
	{
		float[] array = new float[count];
		for (int i = 0; i < count; i++)
		{
			// A value of 65535 maps to exactly 1.0.
			array[i] = (float)(int)ReadUInt16BigEndian() / 65535f;
		}
		return array;
	}
	public float[] ReadFixedPoint32s(int count)
	{
		float[] array = new float[count];
		for (int i = 0; i < count; i++)
		{
			// The value is read as 16.16 fixed point, and the cast to int makes values with the
			// high bit set negative. For example, 0x00018000 is 98304, and 98304 / 65536 = 1.5.
			array[i] = (float)(int)ReadUInt32BigEndian() / 65536f;
		}
		return array;
	}
	public uint[] ReadUInt32s(int count)
	{
		uint[] array = new uint[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = ReadUInt32BigEndian();
		}
		return array;
	}
	public void Close()
	{
		reader.Close();
	}
	private static ushort SwapBytes(ushort value)
	{
		return (ushort)((value << 8) | (value >> 8));
	}
	private static uint SwapBytes(uint value)
	{
		// Each byte moves to the mirrored position; for example, 0x11223344 becomes 0x44332211.
		return (value << 24) | ((value >> 8 & 0xFFu) << 16) | ((value >> 16 & 0xFFu) << 8) | (value >> 24);
	}
	private static ulong SwapBytes(ulong value)
	{
		// BitConverter works in machine byte order, and reversing the eight-byte array swaps every
		// byte.
		byte[] bytes = System.BitConverter.GetBytes(value);
		System.Array.Reverse(bytes);
		return System.BitConverter.ToUInt64(bytes, 0);
	}
	public long GetPosition()
	{
		return reader.BaseStream.Position;
	}
	public void SetPosition(long position)
	{
		reader.BaseStream.Position = position;
	}
}
