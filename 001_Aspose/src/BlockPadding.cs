/// <summary>
/// Pads a buffer by overwriting it from an offset to its end, and measures padding as the run of
/// trailing bytes equal to the last byte.
/// </summary>
internal sealed class BlockPadding : ITextSink
{
	public BlockPadding()
	{
	}

	public void SetEncoding(RandomSource3 random)
	{
	}

	public string Text
	{
		get
		{
			return "TBC";
		}
	}

	public int Decode(byte[] @in, int inOff)
	{
		int count = @in.Length - inOff;
		// Low bit 1 gives 1 - 1 = 0x00, and low bit 0 gives -1, cast to 0xFF; with inOff 0 the
		// last byte decides.
		byte padValue = (byte)(((inOff > 0 ? @in[inOff - 1] : @in[@in.Length - 1]) & 1) - 1);
		while (inOff < @in.Length)
		{
			@in[inOff++] = padValue;
		}
		return count;
	}

	public int DecodeAll(byte[] @in)
	{
		int position = @in.Length;
		int last = (int)@in[--position];
		int count = 1;
		int mask = -1;
		while (--position >= 0)
		{
			// The XOR is zero only for equal bytes, which gives -1 after the shift; the first
			// mismatch zeroes mask for good, so [5,7,7,7] returns 3.
			int next = ((int)@in[position] ^ last) - 1 >> 31;
			mask &= next;
			count -= mask;
		}
		return count;
	}
}
