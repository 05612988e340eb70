/*
 * Packs runs of booleans into 32-bit int words, with the first bool in the lowest bit. BitSetArray
 * holds any length in an int array of (length + 31) >> 5 words. BitSetWord holds at most 32 bits
 * in one word. Both set the length and bit fields they inherit.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;

internal abstract class BitSetBase : BitSetRoot
{
    [DefaultMember("Item")]
    private sealed class BitSetArray : BitSetBase
    {
        public BitSetArray(int length)
        {
            this.length = length;
            // Rounds up to whole words: length 40 gives (40 + 31) >> 5 = 2 words.
            bits = new int[(length + 0x1f) >> 5];
        }

        /// <summary>
        /// Keeps the given array itself, so it must hold at least (length + 31) &gt;&gt; 5 words.
        /// </summary>
        internal BitSetArray(int[] bits, int length)
        {
            this.length = length;
            this.bits = bits;
        }

        public BitSetArray(bool[] val, int offset, int length)
            : this(length)
        {
            // Each full word takes 32 bools in a row, and offset moves on so the next word starts
            // where this one stopped.
            for (int i = 0; i < this.length >> 5; i++)
            {
                int count = 1;
                int temp = 0;
                for (int j = 0; j < 32; j++)
                {
                    if (val[offset++])
                        temp |= count;
                    count <<= 1;
                }
                bits[i] = temp;
            }
            // The last length % 32 bools go into the low bits of the last word; for length 40,
            // eight bools fill bits 0 to 7 of bits[1].
            if (this.length % 32 != 0)
            {
                int count = 1;
                int temp = 0;
                for (int i = 0; i < this.length % 32; i++)
                {
                    if (val[offset++])
                        temp |= count;
                    count <<= 1;
                }
                bits[this.length >> 5] = temp;
            }
        }

        public override string ToString()
        {
            System.Text.StringBuilder stb = new System.Text.StringBuilder(32);
            // Gives the length, then the formatted words in braces, such as 40{a,b}.
            stb.Append(this.length);
            stb.Append('{');
            for (int i = 0; i < (this.length + 0x1f) >> 5; i++)
            {
                stb.Append(WordFormatter.FormatWord(bits[i]));
                stb.Append(',');
            }
            // Replaces the trailing comma with the closing brace, or appends it when there are no words.
            if ((this.length + 0x1f) >> 5 > 0)
            {
                stb[stb.Length - 1] = '}';
            }
            else
            {
                stb.Append('}');
            }
            return stb.ToString();
        }
    }

    [DefaultMember("Item")]
    private sealed class BitSetWord : BitSetBase
    {
        public BitSetWord(int bits)
        {
            this.wordLength = bits;
        }

        public BitSetWord(bool[] val, int offset, int length)
        {
            // The loop still reads all length bools, but after 32 shifts count is zero, so any
            // bools past the 32nd add nothing.
            this.wordLength = System.Math.Min(length, 32);
            int count = 1;
            // length now marks the end index, so the loop reads val[offset] through val[offset +
            // length - 1].
            length += offset;
            for (; offset < length; offset++)
            {
                if (val[offset])
                    wordBits |= count;
                count <<= 1;
            }
        }
    }
}
