internal abstract partial class BitVectorBase
{
    private sealed partial class ArrayBitVector : BitVectorBase
    {
        /// <summary>
        /// Stores the bit count in aggi and allocates aggh rounded up to whole 32-bit words:
        /// addition binds tighter than the shift, so 33 bits gives (33 + 31) &gt;&gt; 5 = 2 words.
        /// </summary>
        public ArrayBitVector(int length)
        {
            this.aggi = length;
            this.aggh = new int[length + 31 >> 5];
        }
        /// <summary>
        /// Adopts the given word array as is; nothing checks that it holds enough words for length.
        /// </summary>
        internal ArrayBitVector(int[] words, int length)
        {
            this.aggi = length;
            this.aggh = words;
        }
        /// <summary>
        /// Packs values[offset..offset+length) least significant bit first, so for example a length
        /// of 40 fills aggh[0] from 32 values and the low 8 bits of aggh[1].
        /// </summary>
        public ArrayBitVector(bool[] values, int offset, int length) : this(length)
        {
            for (int wordIndex = 0; wordIndex < this.aggi / 32; wordIndex++)
            {
                int mask = 1;
                int word = 0;
                for (int bitIndex = 0; bitIndex < 32; bitIndex++)
                {
                    if (values[offset++]) word |= mask;
                    mask <<= 1;
                }
                this.aggh[wordIndex] = word;
            }
            // Fills the trailing partial word, which exists only when length is not a multiple of
            // 32.
            if (this.aggi % 32 != 0)
            {
                int mask = 1;
                int word = 0;
                for (int bitIndex = 0; bitIndex < this.aggi % 32; bitIndex++)
                {
                    if (values[offset++]) word |= mask;
                    mask <<= 1;
                }
                this.aggh[this.aggi / 32] = word;
            }
        }
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(32);
            builder.Append(this.aggi);
            builder.Append(ffv.apxr(1396755186));
            // Emits each word through gza.azll followed by a comma.
            for (int wordIndex = 0; wordIndex < this.aggi + 31 >> 5; wordIndex++)
            {
                builder.Append(gza.azll(this.aggh[wordIndex]));
                builder.Append(',');
            }
            // Replaces the trailing comma with the closing brace, or appends it when there are no words.
            if (this.aggi + 31 >> 5 > 0) builder[builder.Length - 1] = '}';
            else builder.Append('}');
            return builder.ToString();
        }
    }
    private sealed partial class SmallBitVector : BitVectorBase
    {
        public SmallBitVector(int length)
        {
            this.aggk = length;
        }
        /// <summary>
        /// Sets bits in aggj with values[offset] as bit 0, while aggk keeps the length capped at
        /// 32.
        /// </summary>
        public SmallBitVector(bool[] values, int offset, int length)
        {
            this.aggk = System.Math.Min(length, 32);
            int mask = 1;
            // Turns length into an exclusive end index so the loop can advance offset directly.
            length += offset;
            for (; offset < length; offset++)
            {
                if (values[offset]) this.aggj |= mask;
                mask <<= 1;
            }
        }
        public override string ToString()
        {
            return this.aggk.ToString() + ffv.apxr(1396803595) + gza.azll(this.aggj);
        }
    }
}
