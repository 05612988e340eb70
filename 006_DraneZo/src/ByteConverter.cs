/*
 * Small static helpers for unsigned right shifts, UTF-8 conversion through Encoding.UTF8, and
 * copying characters read from a TextReader into a byte buffer.
 */
using System.IO;
using System.Text;

internal sealed class ByteConverter
{
	public static int UnsignedShiftRight(int value, int count)
	{
		// The >>> operator fills the vacated high bits with zeros, so -8 >>> 1 gives 2147483644
		// rather than -4.
		return value >>> count;
	}

	public static long UnsignedShiftRight(long value, int count)
	{
		return value >>> count;
	}

	public static int ReadIntoBytes(TextReader reader, byte[] buffer, int offset, int count)
	{
		bool flag = buffer.Length == 0;
		int result;
		if (flag)
		{
			result = 0;
		}
		else
		{
			char[] array = new char[buffer.Length];
			int num = reader.Read(array, offset, count);
			bool flag2 = num == 0;
			if (flag2)
			{
				// -1 signals that the reader returned nothing, while 0 is returned only for an
				// empty buffer.
				result = -1;
			}
			else
			{
				for (int i = offset; i < offset + num; i++)
				{
					// Each char is narrowed to its low 8 bits, so characters above 255 lose their
					// high byte.
					buffer[i] = (byte)array[i];
				}
				result = num;
			}
		}
		return result;
	}

	internal static byte[] EncodeUtf8(string text)
	{
		return Encoding.UTF8.GetBytes(text);
	}

	internal static char[] DecodeUtf8(byte[] data)
	{
		return Encoding.UTF8.GetChars(data);
	}
}
