/*
 * Wraps a BinaryReader over a stream and reads integers through BinaryHelpers.SwapEndian, as well
 * as raw bytes, a 3-byte integer and byte-per-character chars.
 */
using System.IO;

internal sealed class LittleEndianReader
{
	private BinaryReader reader;

	private LittleEndianReader()
	{
	}

	public LittleEndianReader(Stream stream)
	{
		reader = new BinaryReader(stream);
	}

	public Stream GetStream()
	{
		return reader.BaseStream;
	}

	public int ReadInt32Le()
	{
		return BinaryHelpers.SwapEndian(reader.ReadInt32());
	}

	public uint ReadUInt32Le()
	{
		return BinaryHelpers.SwapEndian(reader.ReadUInt32());
	}

	public int ReadInt24()
	{
		// The first byte is the most significant, so bytes 01 02 03 give 0x010203, which is 66051.
		// If fewer than three bytes remain, the indexing throws.
		byte[] array = ReadBytes(3);
		return ((array[0] & 0xFF) << 16) | ((array[1] & 0xFF) << 8) | (array[2] & 0xFF);
	}

	public short ReadInt16Le()
	{
		return BinaryHelpers.SwapEndian(reader.ReadInt16());
	}

	public ushort ReadUInt16Le()
	{
		return BinaryHelpers.SwapEndian(reader.ReadUInt16());
	}

	public byte ReadUInt8()
	{
		return reader.ReadByte();
	}

	public byte[] ReadBytes(int length)
	{
		return reader.ReadBytes(length);
	}

	public char[] ReadChars(int count)
	{
		// Each byte becomes one char with the same code, from 0 to 255.
		char[] array = new char[count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)reader.ReadByte();
		}
		return array;
	}
}
