/*
 * Holds two nested bit-array forms. fdq packs any number of bits into 32-bit words: bit i goes to
 * word i >> 5, at position i & 31. fdr keeps its bits in a single int. Both forms can fill their
 * bits from a bool array, starting at an offset and reading from the low bit up.
 */
using System;
using System.Text;

internal abstract partial class fdk : coq
{
	private sealed partial class fdq : fdk
	{
		public fdq(int length)
		{
			this.bfjk = length;
			// Rounds up to whole words: 33 bits need (33 + 31) >> 5 = 2 words.
			this.bfjj = new int[length + 31 >> 5];
		}

		internal fdq(int[] words, int length)
		{
			this.bfjk = length;
			// The given array is stored as it is and becomes this instance's storage.
			this.bfjj = words;
		}

		public fdq(bool[] values, int offset, int length) : this(length)
		{
			for (int i = 0; i < this.bfjk >> 5; i++)
			{
				int mask = 1;
				int word = 0;
				for (int j = 0; j < 32; j++)
				{
					if (values[offset++])
					{
						word |= mask;
					}
					mask <<= 1;
				}
				this.bfjj[i] = word;
			}
			// A partial last word is filled too; with 40 bits, word 1 gets 8 bits and its upper 24
			// stay zero.
			if (this.bfjk % 32 != 0)
			{
				int lastMask = 1;
				int lastWord = 0;
				for (int k = 0; k < this.bfjk % 32; k++)
				{
					if (values[offset++])
					{
						lastWord |= lastMask;
					}
					lastMask <<= 1;
				}
				this.bfjj[this.bfjk >> 5] = lastWord;
			}
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder(32);
			// The text starts with the bit count, then a separator string, then each word written
			// by fkq.bhna.
			stringBuilder.Append(this.bfjk);
			stringBuilder.Append(gev.boet(-1261772268));
			for (int i = 0; i < this.bfjk + 31 >> 5; i++)
			{
				stringBuilder.Append(fkq.bhna(this.bfjj[i]));
				stringBuilder.Append(',');
			}
			// The trailing comma is overwritten with the closing brace, or the brace is appended when
			// there are no words.
			if (this.bfjk + 31 >> 5 > 0)
			{
				stringBuilder[stringBuilder.Length - 1] = '}';
			}
			else
			{
				stringBuilder.Append('}');
			}
			return stringBuilder.ToString();
		}
	}

	private sealed partial class fdr : fdk
	{
		public fdr(int length)
		{
			this.bfjm = length;
		}

		public fdr(bool[] values, int offset, int length)
		{
			// The recorded length is capped at 32, the bit width of the one int that holds the
			// bits.
			this.bfjm = Math.Min(length, 32);
			int mask = 1;
			length += offset;
			while (offset < length)
			{
				if (values[offset])
				{
					this.bfjl |= mask;
				}
				mask <<= 1;
				offset++;
			}
		}
	}
}
