/*
 * Converts strings to and from a byte layout in which each character takes one byte when all
 * UTF-16 units are below 256, or two UTF-16 bytes otherwise, with a flag byte recording which form
 * is used. Readers widen one-byte data into UTF-16. Writers pick the form with ToCompactBytes and
 * set the flag by comparing the byte count with the character count.
 */
using System;
using System.Text;

internal sealed class StringCodec
{
	internal static string ReadUnicodeFixed(byte[] data, int offset, bool compressed, int length)
	{
		string result = null;
		if (!compressed)
		{
			result = Encoding.Unicode.GetString(data, offset, length * 2);
		}
		else
		{
			// Compressed data has one byte per character, placed as the low byte of a UTF-16 unit,
			// so 0x41 0x42 reads as AB.
			byte[] wide = new byte[2 * length];
			for (int index = 0; index < length; index++)
			{
				wide[2 * index] = data[offset + index];
			}
			result = Encoding.Unicode.GetString(wide, 0, wide.Length);
		}
		return result;
	}

	internal static string ReadPrefixedString(byte[] data, int offset)
	{
		int length = BitConverter.ToUInt16(data, offset);
		string result = null;
		// Layout: a 2-byte character count read with BitConverter, then a flag byte where 1 means
		// two bytes per character, then the characters starting at offset + 3.
		if (data[offset + 2] == 1)
		{
			result = Encoding.Unicode.GetString(data, offset + 3, length * 2);
		}
		else
		{
			byte[] wide = new byte[2 * length];
			for (int index = 0; index < length; index++)
			{
				wide[2 * index] = data[offset + 3 + index];
			}
			result = Encoding.Unicode.GetString(wide, 0, wide.Length);
		}
		return result;
	}

	internal static string ReadPrefixedStringAt(byte[] data, ref int offset)
	{
		int length = BitConverter.ToUInt16(data, offset);
		if (length == 0)
		{
			// A zero count skips only the count and the flag and returns null, so empty and
			// missing strings read the same.
			offset += 3;
			return null;
		}
		string result = null;
		if (data[offset + 2] == 1)
		{
			result = Encoding.Unicode.GetString(data, offset + 3, length * 2);
			offset += 3 + length * 2;
		}
		else
		{
			byte[] wide = new byte[2 * length];
			for (int index = 0; index < length; index++)
			{
				wide[2 * index] = data[offset + 3 + index];
			}
			result = Encoding.Unicode.GetString(wide, 0, wide.Length);
			// The offset advances past the header and the data: 5 one-byte characters move it 3 +
			// 5 = 8, and 5 wide ones move it 3 + 10 = 13.
			offset += 3 + length;
		}
		return result;
	}

	internal static byte[] ToCompactBytes(string text)
	{
		if (text != null && text != string.Empty)
		{
			byte[] unicode = Encoding.Unicode.GetBytes(text);
			int index;
			bool compact = true;
			for (index = 0; index < unicode.Length / 2; index++)
			{
				if (unicode[2 * index + 1] != 0)
				{
					compact = false;
					break;
				}
			}
			byte[] result;
			if (compact)
			{
				result = new byte[unicode.Length / 2];
				for (int position = 0; position < unicode.Length / 2; position++)
				{
					result[position] = unicode[2 * position];
				}
			}
			else
			{
				result = unicode;
			}
			return result;
		}
		return null;
	}

	internal static string ReadUnicodeChars(byte[] data, int offset, int length)
	{
		byte[] wide = new byte[2 * length];
		for (int index = 0; index < length; index++)
		{
			wide[2 * index] = data[offset + index];
		}
		return Encoding.Unicode.GetString(wide);
	}

	internal static int WriteStringWithFlag(byte[] buffer, int offset, byte[] bytes, string text)
	{
		if (text.Length == 0)
		{
			return 3;
		}
		Array.Copy(BitConverter.GetBytes((short)text.Length), 0, buffer, offset, 2);
		offset += 2;
		// Equal lengths mean bytes holds one byte per character; for "Hi" the method writes a
		// count of 2, flag 0 and two bytes, and returns 5. For empty text nothing is written and 3
		// is returned.
		bool compact = bytes.Length == text.Length;
		buffer[offset++] = (byte)(compact ? 0 : 1);
		Array.Copy(bytes, 0, buffer, offset, bytes.Length);
		return 3 + bytes.Length;
	}

	internal static int WriteCompactString(byte[] buffer, int offset, string text)
	{
		byte[] bytes = ToCompactBytes(text);
		if (bytes == null)
		{
			buffer[offset] = 0;
			return 1;
		}
		bool compact = bytes.Length == text.Length;
		buffer[offset++] = (byte)(compact ? 0 : 1);
		Array.Copy(bytes, 0, buffer, offset, bytes.Length);
		return 1 + bytes.Length;
	}

	internal static int WritePrefixedString(byte[] buffer, ref int offset, string text)
	{
		int written;
		if (text == null)
		{
			// Null is marked by 0xFF 0xFF in the count field, which is -1 as a short. An empty
			// string instead gets count 0 and one zero flag byte from WriteCompactString, 3 bytes
			// in all.
			buffer[offset++] = byte.MaxValue;
			buffer[offset++] = byte.MaxValue;
			written = 2;
		}
		else
		{
			Array.Copy(BitConverter.GetBytes((short)text.Length), 0, buffer, offset, 2);
			offset += 2;
			int count = WriteCompactString(buffer, offset, text);
			offset += count;
			written = 2 + count;
		}
		return written;
	}

	internal static int WriteSizedString(byte[] buffer, int offset, string text, int sizeBytes, byte marker)
	{
		int position = offset;
		// The size counts the terminator: "ab" with sizeBytes 1 writes size 3, flag 0, the marker,
		// two bytes and one zero byte, so 6 is returned.
		int size = text.Length + 1;
		if (sizeBytes == 1)
		{
			buffer[position] = (byte)size;
		}
		else
		{
			if (sizeBytes != 2)
			{
				throw new ArgumentException();
			}
			Array.Copy(BitConverter.GetBytes((short)size), 0, buffer, position, 2);
		}
		position += sizeBytes;
		// Empty text yields no bytes, which counts as compact, so it gets flag 0 and a single
		// terminator byte.
		byte[] bytes = ToCompactBytes(text) ?? new byte[0];
		bool compact = bytes.Length == text.Length;
		buffer[position++] = (byte)(compact ? 0 : 1);
		buffer[position++] = marker;
		Array.Copy(bytes, 0, buffer, position, bytes.Length);
		position += bytes.Length;
		// A compact string gets a 1-byte terminator; a wide one gets 2.
		if (compact)
		{
			buffer[position++] = 0;
		}
		else
		{
			Array.Copy(BitConverter.GetBytes((short)0), 0, buffer, position, 2);
			position += 2;
		}
		return position - offset;
	}
}
