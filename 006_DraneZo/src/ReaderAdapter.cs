/*
 * Reads binary data in big-endian order on top of BinaryReader, which reads little-endian. Integer
 * reads reverse the value through BitUtil. Float and char reads reverse the raw bytes before
 * converting them, which gives the big-endian value on a little-endian host. Single-byte reads
 * pass straight through.
 */
using System;
using System.IO;

internal sealed class ReaderAdapter
{
	private BinaryReader reader;

	public ReaderAdapter(Stream stream)
	{
		reader = new BinaryReader(stream);
	}

	public Stream GetBaseStream()
	{
		return reader.BaseStream;
	}

	public int ReadBigEndianInt32()
	{
		return BitUtil.ReverseInt32(reader.ReadInt32());
	}

	[System.CLSCompliant(false)]
	public uint ReadBigEndianUInt32()
	{
		return BitUtil.ReverseUInt32(reader.ReadUInt32());
	}

	public short ReadBigEndianInt16()
	{
		return BitUtil.ReverseInt16(reader.ReadInt16());
	}

	[System.CLSCompliant(false)]
	public ushort ReadBigEndianUInt16()
	{
		return BitUtil.ReverseUInt16(reader.ReadUInt16());
	}

	public float ReadBigEndianSingle()
	{
		// At the end of the stream fewer than 4 bytes may come back, and BitConverter then throws.
		byte[] array = ReadBytes(4);
		Array.Reverse(array);
		return BitConverter.ToSingle(array, 0);
	}

	public bool ReadBoolean()
	{
		return reader.ReadBoolean();
	}

	public char ReadBigEndianChar()
	{
		byte[] array = ReadBytes(2);
		Array.Reverse(array);
		return BitConverter.ToChar(array, 0);
	}

	/// <summary>
	/// Decodes with the reader's encoding, which is UTF-8 since the constructor sets none.
	/// </summary>
	public char[] ReadChars(int count)
	{
		return reader.ReadChars(count);
	}

	public byte ReadByte()
	{
		return reader.ReadByte();
	}

	public byte[] ReadBytes(int count)
	{
		return reader.ReadBytes(count);
	}

	[System.CLSCompliant(false)]
	public sbyte ReadSByte()
	{
		return reader.ReadSByte();
	}

	/// <summary>
	/// Returns the number of bytes actually read, which may be less than count and is 0 at the end
	/// of the stream.
	/// </summary>
	public int ReadInto(byte[] buffer, int index, int count)
	{
		return reader.Read(buffer, index, count);
	}

	public char[] ReadAsciiChars(int count)
	{
		// Widens each byte to a char one to one with no decoding, so 0x41 becomes 'A'; running out
		// of bytes throws.
		char[] array = new char[count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)reader.ReadByte();
		}
		return array;
	}
}
