/// <summary>
/// Fills a block with zero bytes from an offset to its end and returns how many it wrote. DecodeAll
/// counts trailing zero bytes while visiting every byte instead of stopping early, so [5, 0, 0]
/// gives 2.
/// </summary>
internal sealed class ZeroPaddingProvider : ITextSink
{
	[System.Runtime.CompilerServices.SpecialName]
	public string Text()
	{
		return StringTable.xjd(-301848350);
	}

	public void SetEncoding(RandomSource3 random)
	{
	}

	public int Decode(byte[] block, int offset)
	{
		int added = block.Length - offset;
		while (offset < block.Length)
		{
			block[offset++] = 0;
		}
		return added;
	}

	public int DecodeAll(byte[] block)
	{
		int count = 0;
		int mask = -1;
		for (int index = block.Length; --index >= 0; count -= mask)
		{
			int isZero = block[index] - 1 >> 31;
			mask &= isZero;
		}
		return count;
	}
}
