/*
 * Reads values in big-endian order on top of BinaryReader. The four integer overrides take the
 * base reader's value and pass it through a ByteOrder helper. Float and char reverse their bytes
 * before converting. The remaining methods forward to the base reader under other names, so they
 * keep its ordering and its Encoding.
 */
using System;
using System.IO;
using System.Linq;

internal sealed partial class BigEndianReader4 : BinaryReader
{
	[CLSCompliant(false)]
	public override uint ReadUInt32()
	{
		return ByteOrder.ftyc(base.ReadUInt32());
	}

	public override int ReadInt32()
	{
		return ByteOrder.ftyb(base.ReadInt32());
	}

	public override short ReadInt16()
	{
		return ByteOrder.ftyd(base.ReadInt16());
	}

	[CLSCompliant(false)]
	public override ushort ReadUInt16()
	{
		return ByteOrder.ftye(base.ReadUInt16());
	}

	public float ReadFloat()
	{
		byte[] array = ReadByteArray(4);
		// BitConverter uses the machine's byte order, so on a little-endian host reversing the
		// four bytes makes the first stream byte the most significant. If fewer than four bytes
		// remain, ReadBytes returns a shorter array and ToSingle throws ArgumentException.
		Array.Reverse(array);
		return BitConverter.ToSingle(array, 0);
	}

	public bool ReadBool()
	{
		return base.ReadBoolean();
	}

	public char ReadChar()
	{
		byte[] array = ReadByteArray(2);
		Array.Reverse(array);
		return BitConverter.ToChar(array, 0);
	}

	public char[] ReadCharArray(int count)
	{
		// Unlike ReadChar, this decodes through the reader's Encoding rather than as fixed
		// two-byte big-endian units.
		return base.ReadChars(count);
	}

	public byte ReadOneByte()
	{
		return base.ReadByte();
	}

	public byte[] ReadByteArray(int count)
	{
		return base.ReadBytes(count);
	}

	[CLSCompliant(false)]
	public sbyte ReadSignedByte()
	{
		return base.ReadSByte();
	}

	public int ReadInto(byte[] buffer, int index, int count)
	{
		return base.Read(buffer, index, count);
	}

	public char[] ReadBytesAsChars(int count)
	{
        var array = new char[count];
        for (var i = 0; i < array.Length; i++)
        {
            // Each byte is widened to one char with no decoding, so 0x41 becomes 'A' and 0xE9
            // becomes U+00E9. ReadByte throws EndOfStreamException if the stream ends early.
            array[i] = (char)ReadByte();
        }
        return array;
    }
}
