/// <summary>
/// Pads a block from offset to its end and writes the pad length into the last byte, which
/// DecodeAll reads back.
/// </summary>
internal sealed class PaddingScheme : ITextSink
{
	private RandomSource3 random;

	public void SetEncoding(RandomSource3 source)
	{
		random = source;
	}

	public string Text()
	{
		return StringTable.xjd(-301848330);
	}

	public int Decode(byte[] block, int offset)
	{
		int count = block.Length - offset;
		if (count > 1)
		{
			if (random == null)
			{
				ArrayCopier.acro(block, offset, block.Length - 1, 0);
			}
			else
			{
				random.alhr(block, offset, count - 1);
			}
		}
		block[block.Length - 1] = (byte)count;
		return count;
	}

	public int DecodeAll(byte[] block)
	{
		int count = block[block.Length - 1];
		// The sign-bit test rejects a zero count or one larger than the block, such as 20 in 16
		// bytes.
		if ((((block.Length - count) | (count - 1)) >> 31) != 0)
		{
			throw new PaddingException(StringTable.xjd(-301847720));
		}
		return count;
	}
}
