/// <summary>
/// Moves data between byte arrays and 64-bit word arrays and sizes such buffers. The two copy
/// methods split a byte length into whole 8-byte groups (length &gt;&gt; 3), handed to
/// ByteConverter2.CopyWords, and a tail of 0 to 7 bytes (length &amp; 7) handled separately; for
/// example, length 19 gives 2 groups and a 3-byte tail starting at offset + 16. SplitWordsToInts
/// puts each word's low 32 bits at 2i and its high 32 bits at 2i+1, so target must be twice as long
/// as words. The count helpers round up, so 9 bits gives 2 bytes and 65 bits gives 2 words.
/// </summary>
internal static class BitPacking
{
	internal static void CopyBytesToBits(byte[] source, int offset, int length, ulong[] target)
	{
		int wordCount = length >> 3;
		ByteConverter2.CopyWords(target, 0, wordCount, source, offset);
		int remainder = length & 7;
		if (remainder != 0)
		{
			ByteConverter2.WritePartial(target[wordCount], source, offset + length - remainder, remainder);
		}
	}

	internal static void CopyBitsToBytes(ulong[] target, byte[] source, int offset, int length)
	{
		int wordCount = length >> 3;
		ByteConverter2.CopyWords(source, offset, target, 0, wordCount);
		int remainder = length & 7;
		if (remainder != 0)
		{
			target[wordCount] = ByteConverter2.ReadPartial(source, offset + length - remainder, remainder);
		}
	}

	internal static void SplitWordsToInts(int[] target, ulong[] words)
	{
		for (int i = 0; i != words.Length; i++)
		{
			target[2 * i] = (int)words[i];
			target[(2 * i) + 1] = (int)(words[i] >> 32);
		}
	}

	internal static int GetByteCount(int bits)
	{
		return (bits + 7) / 8;
	}

	internal static int GetWordCount(int bits)
	{
		return (bits + 63) / 64;
	}

	internal static int GetLow16(int value)
	{
		return value & 0xFFFF;
	}
}
