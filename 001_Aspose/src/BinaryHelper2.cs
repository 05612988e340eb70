/*
 * Stateless byte helpers: big-endian integer reads at a byte offset, range copies, a signature
 * check on an image's first bytes, conversion of numbers to and from base-32 text (digits 0-9 then
 * A-V) and to uppercase hex, and stream padding and copying. Apart from DetectFormat's length
 * check, no method validates offsets, so short arrays surface as the runtime's index or argument
 * exceptions.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class BinaryHelper2
{
	public static Size GetImageSize(byte[] data)
	{
		using (Image image = Image.FromStream(new MemoryStream(data)))
		{
			return image.Size;
		}
	}

	public static string DetectFormat(byte[] data)
	{
		// Four bytes are needed for the ASCII comparison below; shorter input yields null, as does
		// an unmatched header.
		if (data.Length < 4)
		{
			return null;
		}
		if (data[0] == byte.MaxValue && data[1] == 216)
		{
			return StringTable.GetString(-301357798);
		}
		string @string = Encoding.ASCII.GetString(data, 0, 4);
		if (@string == StringTable.GetString(-301275601))
		{
			return StringTable.GetString(-301357812);
		}
		if (@string == StringTable.GetString(-301275612))
		{
			return StringTable.GetString(-301357779);
		}
		return null;
	}

	public static byte[] SliceBytes(byte[] data, long offset, long length)
	{
		byte[] array = new byte[length];
		Array.Copy(data, (int)offset, array, 0, (int)length);
		return array;
	}

	public static byte[] SliceByteSource(BlockVisitor source, long offset, long length)
	{
		byte[] array = new byte[length];
		Array.Copy(source.GetBytes(false), (int)offset, array, 0, (int)length);
		return array;
	}

	public static byte GetByte(byte[] data, int index)
	{
		return data[index];
	}

	public static ushort ReadUInt16BE(byte[] data, int offset)
	{
		return (ushort)((data[offset] << 8) | data[offset + 1]);
	}

	public static uint ReadUInt32BE(byte[] data, int offset)
	{
		return ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
	}

	public static long ReadInt64BE(byte[] data, int offset)
	{
		return ((long)data[offset] << 56) | ((long)data[offset + 1] << 48) | ((long)data[offset + 2] << 40) | ((long)data[offset + 3] << 32) | ((long)data[offset + 4] << 24) | ((long)data[offset + 5] << 16) | ((long)data[offset + 6] << 8) | data[offset + 7];
	}

	/// <summary>
	/// Emits base-32 digits from the least significant end into a 7-char buffer, enough for 32 bits
	/// at 5 bits each: 100 gives 4 then 3, so "34". Zero still yields "0" because the loop body
	/// runs once.
	/// </summary>
	public static string ToBase32(uint value)
	{
		char[] array = new char[7];
		int num = array.Length;
		do
		{
			num--;
			uint num2 = (value & 0x1F);
			value >>= 5;
			array[num] = (char)((num2 < 10) ? (48u + num2) : (55u + num2));
		}
		while (value != 0);
		return new string(array, num, array.Length - num);
	}

	public static long FromBase32(string text)
	{
		long num = 0L;
		for (int i = 0; i < text.Length; i++)
		{
			char c2 = text[i];
			// Digits map to 0-9 and any other character to its distance from 'A' plus 10, so only
			// uppercase A-V round-trip with ToBase32; "34" gives 3*32+4 = 100.
			uint num2 = (char.IsDigit(c2) ? ((uint)(c2 - 48)) : ((uint)(c2 - 65 + 10)));
			num = num * 32 + num2;
		}
		return num;
	}

	public static string ToHexString(byte[] data, int offset, int count)
	{
		char[] array = new char[count * 2];
		for (int i = 0; i < count; i++)
		{
			int num = data[offset + i] >> 4;
			// num-10 shifted right 31 is -1 for nibbles below 10, so 7 is subtracted and 55+num
			// lands on '0'-'9'; from 10 up it stays 55+num, 'A'-'F'. Byte 0x3C gives "3C".
			array[i * 2] = (char)((55 + num + ((num - 10 >> 31) & -7)) & 0xFFFF);
			num = data[offset + i] & 0xF;
			array[i * 2 + 1] = (char)((55 + num + ((num - 10 >> 31) & -7)) & 0xFFFF);
		}
		return new string(array);
	}

	public static string ToBase32Default(int value)
	{
		return ToBase32Padded(value, 4);
	}

	public static string ToBase32Padded(int value, int width)
	{
		return NumberFormatter.Format(value).PadLeft(width, '0');
	}

	public static void AlignStream(Stream stream)
	{
		// ~Position+1 is -Position; its low 32 bits mod 4 give the zero bytes needed to reach a
		// multiple of four, e.g. position 5 gets 3.
		long padding = ((~stream.Position + 1L) & 0xFFFFFFFFL) % 4L;
		for (int i = 0; i < padding; i++)
		{
			stream.WriteByte(0);
		}
	}

	public static void CopyStreamChunk(Stream source, Stream target)
	{
		// A single Read from the current position, sized to the whole source length; only what
		// that call returns is written, with no loop for short reads.
		byte[] array = new byte[source.Length];
		int num = source.Read(array, 0, array.Length);
		if (num > 0)
		{
			target.Write(array, 0, num);
		}
	}

	public static void CopyStreamFromStart(Stream source, Stream target)
	{
		source.Position = 0L;
		byte[] array = new byte[4096];
		int count;
		while ((count = source.Read(array, 0, array.Length)) > 0)
		{
			target.Write(array, 0, count);
		}
	}

	public static string FormatOffsetId(ushort id)
	{
		// The id is incremented first, so 0 gives "0001"; the ushort cast makes 65535 wrap to
		// "0000".
		string text = ToBase32Fixed((ushort)(id + 1));
		return StringTable.GetString(-301277113) + text;
	}

	private static string ToBase32Fixed(ushort value)
	{
		char[] array = new char[4];
		// Always four characters with leading zeros kept, since the loop runs once per slot rather
		// than until the value is zero.
		for (int num = array.Length; num > 0; value >>= 5)
		{
			num--;
			int num2 = value & 0x1F;
			array[num] = (char)((num2 < 10) ? (48 + num2) : (55 + num2));
		}
		return new string(array);
	}
}
