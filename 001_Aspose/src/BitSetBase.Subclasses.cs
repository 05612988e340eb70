internal abstract partial class BitSetBase
{
    private sealed partial class MultiWordBitSet : BitSetBase
    {
        public MultiWordBitSet(int length)
        {
            this.length = length;
            // One int per 32 bits, rounded up, because + binds tighter than >>: a length of 40
            // gives (40 + 31) >> 5 = 2 words.
            words = new int[length + 31 >> 5];
        }
        public MultiWordBitSet(bool[] values, int offset, int count) : this(count)
        {
            // Fills the whole words first, reading 32 values each. Value i lands in word i / 32 at
            // bit i % 32, starting from the least significant bit.
            for (int wordIndex = 0; wordIndex < length / 32; wordIndex++)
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
                words[wordIndex] = word;
            }
            // Packs the leftover values into the last, partial word. For length 40, the final 8
            // values fill bits 0 to 7 of words[1].
            if (length % 32 != 0)
            {
                int mask = 1;
                int word = 0;
                for (int bit = 0; bit < length % 32; bit++)
                {
                    if (values[offset++])
                    {
                        word |= mask;
                    }
                    mask <<= 1;
                }
                words[length / 32] = word;
            }
        }
    }
    private sealed partial class SingleWordBitSet : BitSetBase
    {
        public SingleWordBitSet(int length)
        {
            this.length = length;
        }
        public SingleWordBitSet(bool[] values, int offset, int count)
        {
            length = System.Math.Min(count, 32);
            int mask = 1;
            // Turns count into the exclusive end index, so the loop walks values[offset .. offset
            // + count).
            count += offset;
            for (; offset < count; offset++)
            {
                if (values[offset])
                {
                    bits |= mask;
                }
                mask <<= 1;
            }
        }
    }
}
