    /// <summary>
    /// Turns each byte into a 128-bit codeword held in two ulongs, optionally repeated, and turns
    /// such words back into bytes even when some bits differ. ExpandBitPlanes builds each codeword
    /// with ComputeCodeWords. PackBitPlanes splits the ulongs into ints and uses SumBitColumns to
    /// count, for each bit position, how many repeated copies have that bit set. It then runs
    /// FastWalshTransform over those counts, and FindStrongestIndex picks the byte whose codeword
    /// matches best. Both directions must use the same repeat, because PackBitPlanes reads repeat
    /// groups of four ints per byte.
    /// </summary>
    internal static class BitSliceCodec
    {
        /// <summary>
        /// Bit p (0..127, starting with the bits of words[0]) of the codeword is bit 7 of value XOR
        /// the parity of (value &amp; p) over bits 0..6. The masks select odd positions, pairs,
        /// nibbles, bytes and halves, so bits 0..4 of value flip the positions whose own bit 0..4
        /// is set. Bit 5 flips words 1 and 3, and bit 6 flips words 2 and 3. Example: value 1 sets
        /// only the odd bit positions in all four words, while value 128 makes all four words -1.
        /// </summary>
        internal static void ComputeCodeWords(int[] words, int value)
        {
            int low = BitSliceCodec.GetSignMask(value >> 7);
            low = low ^ (BitSliceCodec.GetSignMask(value) & -1431655766);
            low = low ^ (BitSliceCodec.GetSignMask(value >> 1) & -858993460);
            low = low ^ (BitSliceCodec.GetSignMask(value >> 2) & -252645136);
            low = low ^ (BitSliceCodec.GetSignMask(value >> 3) & -16711936);
            low = low ^ (BitSliceCodec.GetSignMask(value >> 4) & -65536);
            int high = low ^ BitSliceCodec.GetSignMask(value >> 5);
            int inversion = BitSliceCodec.GetSignMask(value >> 6);
            int lowInverted = low ^ inversion;
            int highInverted = high ^ inversion;
            words[0] = low;
            words[1] = high;
            words[2] = lowInverted;
            words[3] = highInverted;
        }

        /// <summary>
        /// Runs seven butterfly passes over 128 entries; each pass writes pair sums to the lower
        /// half and pair differences to the upper half. The arrays are swapped after every pass, so
        /// with an odd pass count the result lands in the caller's target, and source is
        /// overwritten as scratch. Output k is the sum of source[p], with the sign flipped wherever
        /// (k &amp; p) has odd parity.
        /// </summary>
        private static void FastWalshTransform(int[] source, int[] target)
        {
            for (int pass = 0; pass < 7; pass++)
            {
                for (int index = 0; index < 64; index++)
                {
                    int first = source[2 * index];
                    int second = source[2 * index + 1];
                    target[index] = first + second;
                    target[index + 64] = first - second;
                }
                int[] swap = source;
                source = target;
                target = swap;
            }
        }

        /// <summary>
        /// Sets counts[w*32+b] to how many of the blockCount blocks have bit b set in word w; the
        /// blocks are four ints each, starting at startBlock*4. The first block assigns rather than
        /// adds, so the array needs no clearing between bytes.
        /// </summary>
        private static void SumBitColumns(int[] counts, int[] words, int startBlock, int blockCount)
        {
            int wordIndex;
            int bitIndex;
            int nextWordIndex;
            int nextBitIndex;
            int offset = startBlock * 4;
            for (wordIndex = 0; wordIndex < 4; wordIndex++)
            {
                int word = words[offset + wordIndex];
                int countOffset = wordIndex * 32;
                for (bitIndex = 0; bitIndex < 32; bitIndex++)
                {
                    counts[countOffset + bitIndex] = word >> bitIndex & 1;
                }
            }
            for (int block = 1; block < blockCount; block++)
            {
                offset += 4;
                for (nextWordIndex = 0; nextWordIndex < 4; nextWordIndex++)
                {
                    int word = words[offset + nextWordIndex];
                    int countOffset = nextWordIndex * 32;
                    for (nextBitIndex = 0; nextBitIndex < 32; nextBitIndex++)
                    {
                        counts[countOffset + nextBitIndex] += word >> nextBitIndex & 1;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the entry with the largest absolute value, keeping the earliest
        /// index on ties, and adds 128 when that entry is positive. All-zero input returns 0.
        /// </summary>
        private static int FindStrongestIndex(int[] spectrum)
        {
            int result = 0;
            int bestMagnitude = 0;
            int bestValue = 0;
            for (int index = 0; index < 128; index++)
            {
                int value = spectrum[index];
                int signMask = ((value <= 0) ? 0 : -1);
                int magnitude = (signMask & value) | (~signMask & -value);
                bestValue = ((magnitude <= bestMagnitude) ? bestValue : value);
                result = ((magnitude <= bestMagnitude) ? result : index);
                bestMagnitude = ((magnitude <= bestMagnitude) ? bestMagnitude : magnitude);
            }
            int positive = ((bestValue <= 0) ? 0 : 1);
            return result | (128 * positive);
        }

        private static int GetSignMask(int value)
        {
            return -(value & 1);
        }

        /// <summary>
        /// planes must have room for length*repeat*2 entries; each byte writes its plain ulong and
        /// its inverted ulong repeat times in a row.
        /// </summary>
        public static void ExpandBitPlanes(ulong[] planes, byte[] data, int length, int repeat)
        {
            int[] words = new int[4];
            int planeIndex = 0;
            for (int index = 0; index < length; index++)
            {
                BitSliceCodec.ComputeCodeWords(words, (int)data[index]);
                int copy;
                // Masking the low int keeps its sign bit from spreading into the upper 32 bits.
                long first = ((long)words[0] & 4294967295L) | (long)words[1] << 32;
                long second = ((long)words[2] & 4294967295L) | (long)words[3] << 32;
                for (copy = 0; copy < repeat; copy++)
                {
                    planes[planeIndex] = (ulong)first;
                    planes[planeIndex + 1] = (ulong)second;
                    planeIndex += 2;
                }
            }
        }

        public static void PackBitPlanes(byte[] data, ulong[] planes, int length, int repeat)
        {
            int[] words = new int[planes.Length * 2];
            BitPacking.SplitWordsToInts(words, planes);
            int[] counts = new int[128];
            int[] spectrum = new int[128];
            for (int index = 0; index < length; index++)
            {
                BitSliceCodec.SumBitColumns(counts, words, index * repeat, repeat);
                // spectrum receives the transform, and counts serves as scratch; it is refilled
                // for the next byte.
                BitSliceCodec.FastWalshTransform(counts, spectrum);
                // Removing this constant makes entry k equal to minus half the ±1 correlation with
                // the codeword for k. Example with repeat 1: all-ones input gives counts of 1 and
                // spectrum[0] of 128, which becomes 64; that is positive, so the byte decodes as
                // 128. All-zero input gives -64 and decodes as 0.
                spectrum[0] -= 64 * repeat;
                data[index] = (byte)BitSliceCodec.FindStrongestIndex(spectrum);
            }
        }
    }
