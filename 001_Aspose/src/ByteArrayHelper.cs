/// <summary>
/// Copies bytes little-endian into 32-bit words from any byte offset, clearing each target byte
/// before setting it; for example, offset 6 starts at word 1, shift 16. It also compares the first
/// length bytes of two arrays.
/// </summary>
internal sealed class ByteArrayHelper
{
	private ByteArrayHelper()
	{
	}

	public static void WriteBytesToWords(uint[] words, uint byteOffset, byte[] bytes, uint start, uint count)
	{
		uint wordIndex = byteOffset / 4u;
		int bytePos = (int)byteOffset % 4;
		for (int i = 0; i < count; i++)
		{
			words[wordIndex] &= (uint)(~(255 << bytePos * 8));
			words[wordIndex] |= (uint)(bytes[start + i] << bytePos * 8);
			if (++bytePos == 4)
			{
				wordIndex++;
				bytePos = 0;
			}
		}
	}

	public static bool PrefixEquals(byte[] first, byte[] second, uint length)
	{
		for (int i = 0; i < length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}
}
