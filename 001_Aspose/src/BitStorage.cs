/*
 * Packs a run of bool values into bits, the first value in the lowest bit: WordBitStorage uses an
 * int array of 32-bit words, SingleWordBitStorage uses one int.
 */
using System;

internal abstract partial class BitStorage
{
	private sealed partial class WordBitStorage : BitStorage
	{
		public WordBitStorage(int size)
		{
			bdsw = size;
			// Rounds up to whole words, since + binds before >>: size 33 gives 64 >> 5 = 2 words.
			bdsv = new int[size + 31 >> 5];
		}

		public WordBitStorage(bool[] values, int offset, int count)
			: this(count)
		{
			for (int word = 0; word < bdsw / 32; word++)
			{
				int mask = 1;
				int bits = 0;
				for (int bit = 0; bit < 32; bit++)
				{
					if (values[offset++])
					{
						bits |= mask;
					}
					mask <<= 1;
				}
				bdsv[word] = bits;
			}
			// Leftover bits fill the low end of the last word.
			if (bdsw % 32 != 0)
			{
				int lastMask = 1;
				int lastBits = 0;
				for (int bit = 0; bit < bdsw % 32; bit++)
				{
					if (values[offset++])
					{
						lastBits |= lastMask;
					}
					lastMask <<= 1;
				}
				bdsv[bdsw / 32] = lastBits;
			}
		}
	}

	private sealed partial class SingleWordBitStorage : BitStorage
	{
		public SingleWordBitStorage(int size)
		{
			bdsy = size;
		}

		public SingleWordBitStorage(bool[] values, int offset, int count)
		{
			bdsy = Math.Min(count, 32);
			int mask = 1;
			// count now marks the end index of the read.
			count += offset;
			for (; offset < count; offset++)
			{
				if (values[offset])
				{
					bdsx |= mask;
				}
				mask <<= 1;
			}
		}
	}
}
