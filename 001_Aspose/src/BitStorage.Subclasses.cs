/*
 * Packs booleans into 32-bit int words for two BitStorage variants: one backed by an int array
 * sized to the bit count, one holding the bits in a single word. Both bool-array constructors read
 * values from offset onward and set a word's lowest bit first for each true element.
 */
using System;
using System.Reflection;

internal abstract partial class BitStorage
{
    [DefaultMemberAttribute("Item")]
    private sealed partial class ArrayBitStorage : BitStorage
    {
        public ArrayBitStorage(int bitCount)
        {
            this.bitLength = bitCount;
            // Rounds up to whole words; for example 40 bits gives (40+31)>>5 = 2 words.
            this.words = new int[(bitCount + 31) >> 5];
        }

        public ArrayBitStorage(bool[] values, int offset, int count)
            : this(count)
        {
            // Fills each complete 32-bit word; the this(count) call has already set bitLength and
            // sized words.
            for (int wordIndex = 0; wordIndex < this.bitLength / 32; wordIndex++)
            {
                int mask = 1, word = 0;
                for (int bit = 0; bit < 32; bit++)
                {
                    if (values[offset++])
                        word |= mask;
                    mask <<= 1;
                }
                this.words[wordIndex] = word;
            }
            // Packs the leftover bits into the final word with its upper bits left zero, so 40
            // bits puts 8 bits in words[1].
            if ((this.bitLength % 32) != 0)
            {
                int lastMask = 1, lastWord = 0;
                for (int bit = 0; bit < this.bitLength % 32; bit++)
                {
                    if (values[offset++])
                        lastWord |= lastMask;
                    lastMask <<= 1;
                }
                this.words[this.bitLength / 32] = lastWord;
            }
        }
    }

    [DefaultMemberAttribute("Item")]
    private sealed partial class SingleWordBitStorage : BitStorage
    {
        public SingleWordBitStorage(int bitCount)
        {
            this.length = bitCount;
        }

        public SingleWordBitStorage(bool[] values, int offset, int count)
        {
            // Length is capped at 32, the width of the single word.
            this.length = Math.Min(count, 32);
            int mask = 1;
            // count now marks the exclusive end index into values.
            count += offset;
            for (; offset < count; offset++)
            {
                if (values[offset])
                    this.bits |= mask;
                mask <<= 1;
            }
        }
    }

}
