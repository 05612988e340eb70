using System;
using System.Text;
using System.Reflection;

internal abstract partial class BitSet : BitVectorBase
{
    [DefaultMember("Item")]
    private sealed partial class WordBitSet : BitSet
    {
        /// <summary>
        /// Creates a bit set whose initial size is large enough to explicitly
        /// represent bits with indices in the range <code>0</code> through
        /// <code>nbits-1</code>. All bits are initially <code>false</code>.
        /// </summary>
        /// <param name="nbits">the initial size of the bit set.</param>
        public WordBitSet(int nbits)
        {
            length = nbits;
            // Rounds up to whole 32-bit words, since + binds tighter than >>. For example, 33 bits
            // gives 64 >> 5 = 2 words, and 0 bits gives 0 words.
            words = new int[nbits + 31 >> 5];
        }

        /// <summary>
        /// Act as private constructor.
        /// </summary>
        /// <param name="data">bit data</param>
        /// <param name="bitLength">bit length</param>
        internal WordBitSet(int[] data, int bitLength)
        {
            length = bitLength;
            // The given array becomes the storage itself, so later changes through either side are
            // seen by both.
            words = data;
        }

        /// <summary>
        /// Constructs a new bit set copying specified bits from a bit array.
        /// </summary>
        /// <param name="bits">bit data array</param>
        /// <param name="offset">offset at bit array</param>
        /// <param name="len">bit length to copy</param>
        public WordBitSet(bool[] bits, int offset, int len)
            : this(len)
        {
            int wordIndex;
            // First fills the complete 32-bit words. Any remaining bits go into one partial word
            // after this loop.
            int wordCount = length >> 5;
            for (wordIndex = 0; wordIndex < wordCount; wordIndex++)
            {
                int mask = 1;
                int word = 0;

                // Bit i of each word is taken from the i-th flag, lowest bit first. The source
                // array must hold at least offset + len flags.
                for (int bitIndex = 0; bitIndex < 32; bitIndex++)
                {
                    if (bits[offset++]) word |= mask;
                    mask <<= 1;
                }
                words[wordIndex] = word;
            }
            if (length % 32 != 0)
            {
                int mask = 1;
                int word = 0;

                // For example, 40 bits leaves 8 bits for word 1. Higher bits of that word stay 0.
                for (int bitIndex = 0; bitIndex < length % 32; bitIndex++)
                {
                    if (bits[offset++]) word |= mask;
                    mask <<= 1;
                }
                words[length >> 5] = word;
            }
        }

        /// <summary>
        /// Returns the bit length followed by the stored words, separated by commas.
        /// </summary>
        /// <returns> a string representation of this bit set.</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(32);
            builder.Append(length);
            builder.Append(ResourceStrings.GetString(1986726126));
            for (int t = 0; t < ((length + 31) >> 5); ++t)
            {
                builder.Append(WordFormatter.Format(words[t]));
                builder.Append(',');
            }
            // Replaces the trailing comma with '}', or appends it when no words are written.
            if (((length + 31) >> 5) > 0) builder[builder.Length - 1] = '}';
            else builder.Append('}');
            return builder.ToString();
        }
    } // WordBitSet

    #region dotnet extend
    [DefaultMember("Item")]
    private sealed partial class SingleWordBitSet : BitSet
    {
        public SingleWordBitSet(int nbits)
        {
            length = nbits;
        }
        public SingleWordBitSet(bool[] bits, int offset, int len)
        {
            // A single word holds at most 32 bits.
            length = Math.Min(len, 32);
            int mask = 1;
            len = len + offset;
            // After 32 shifts the mask becomes 0, so flags beyond the first 32 are read but set
            // nothing.
            for (; offset < len; ++offset)
            {
                if (bits[offset]) word |= mask;
                mask <<= 1;
            }
        }
    } // SingleWordBitSet

    #endregion

} // BitSet
