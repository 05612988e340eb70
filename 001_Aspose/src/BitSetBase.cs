/*
 * Packs boolean values into 32-bit int words, least significant bit first. WordBitArray keeps its
 * bit count in aggp and its words in aggo; SingleWordBitArray keeps its count in aggr and its bits
 * in aggq.
 */
using System;
using System.Text;
internal abstract partial class BitSetBase : BitCollectionRoot
{
	[System.Reflection.DefaultMemberAttribute("Item")]
	private sealed class WordBitArray : BitSetBase
	{
		public WordBitArray(int length)
		{
			aggp = length;
			// Addition binds tighter than the shift, so this rounds up: 33 bits give 64 >> 5 = 2
			// words.
			aggo = new int[length + 31 >> 5];
		}
		internal WordBitArray(int[] words, int length)
		{
			aggp = length;
			// The given array is stored by reference, so the caller's array and this instance
			// share the same words.
			aggo = words;
		}
		public WordBitArray(bool[] values, int offset, int length) : this(length)
		{
			// Fills whole words first; values must hold at least offset + length entries.
			for (int wordIndex = 0; wordIndex < aggp >> 5; wordIndex++)
			{
				int mask = 1;
				int word = 0;
				for (int bit = 0; bit < 32; bit++)
				{
					if (values[offset++])
					{
						word |= mask;
					}
					mask <<= 1;
				}
				aggo[wordIndex] = word;
			}
			// For length 40, one full word is filled above and the remaining 8 bits go into
			// aggo[1].
			if (aggp % 32 != 0)
			{
				int lastMask = 1;
				int lastWord = 0;
				for (int bit = 0; bit < aggp % 32; bit++)
				{
					if (values[offset++])
					{
						lastWord |= lastMask;
					}
					lastMask <<= 1;
				}
				aggo[aggp >> 5] = lastWord;
			}
		}
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder(32);
			builder.Append(aggp);
			builder.Append(ResourceText.bfxb(-926211159));
			for (int wordIndex = 0; wordIndex < aggp + 31 >> 5; wordIndex++)
			{
				builder.Append(BitWordFormatter.ahoz(aggo[wordIndex]));
				builder.Append(',');
			}
			// Replaces the trailing comma with the closing brace, or appends it when there are no words.
			if (aggp + 31 >> 5 > 0)
			{
				builder[builder.Length - 1] = '}';
			}
			else
			{
				builder.Append('}');
			}
			return builder.ToString();
		}
	}
	[System.Reflection.DefaultMemberAttribute("Item")]
	private sealed class SingleWordBitArray : BitSetBase
	{
		public SingleWordBitArray(int length)
		{
			aggr = length;
		}
		public SingleWordBitArray(bool[] values, int offset, int length)
		{
			aggr = System.Math.Min(length, 32);
			int mask = 1;
			length += offset;
			for (; offset < length; offset++)
			{
				if (values[offset])
				{
					// Value i from offset sets bit i of aggq.
					aggq |= mask;
				}
				mask <<= 1;
			}
		}
	}
}
