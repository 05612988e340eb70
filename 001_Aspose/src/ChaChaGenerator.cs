/// <summary>
/// Produces pseudo-random bytes with the ChaCha block function, filling a 512-byte buffer with
/// eight 64-byte blocks at a time. Seed fills the first 56 bytes of state. Bytes 0 to 47 become
/// input words 4 to 15, and bytes 48 to 55 hold a 64-bit counter. Refill runs eight counter values
/// and saves the advanced counter. NextBytes, NextUInt64 and NextByte read from the buffer and
/// refill it when it runs out. Until Seed is called, the buffer holds zeros.
/// </summary>
internal sealed class ChaChaGenerator {
    private byte[] block;
    private byte[] state;
    private int position;
    private ByteConverter converter;
    internal ChaChaGenerator() {
        block = new byte[512];
        state = new byte[256];
        converter = new ByteConverter();
    }
    internal void Seed(RandomSource4 source) {
        byte[] seed = new byte[56];
        source.NextBytes(seed, 0, 56);
        int index;
        uint word;
        for (index = 0; index < 14; index++) {
            // Each group of four seed bytes is read little-endian into one word and stored back
            // through the converter at the same position.
            word = seed[index << 2] | (uint)seed[(index << 2) + 1] << 8 | (uint)seed[(index << 2) + 2] << 16 | (uint)seed[(index << 2) + 3] << 24;
            System.Array.Copy(converter.IntToBytes((int)word), 0, state, index << 2, 4);
        }
        // Bytes 48 to 55 are read as two 32-bit halves and rewritten as one 64-bit value with the
        // low half first. Refill then reads this value as the counter.
        ulong low = converter.BytesToUInt(state, 48);
        ulong high = converter.BytesToUInt(state, 52);
        System.Array.Copy(converter.LongToBytes(low + (high << 32)), 0, state, 48, 8);
        Refill();
    }
    /// <summary>
    /// The ChaCha quarter round: add, xor and rotate left by 16, 12, 8 and 7 bits on four words of
    /// x.
    /// </summary>
    private void QuarterRound(uint[] x, int a, int b, int c, int d) {
        x[a] += x[b];
        x[d] ^= x[a];
        x[d] = x[d] << 16 | x[d] >> 16;
        x[c] += x[d];
        x[b] ^= x[c];
        x[b] = x[b] << 12 | x[b] >> 20;
        x[a] += x[b];
        x[d] ^= x[a];
        x[d] = x[d] << 8 | x[d] >> 24;
        x[c] += x[d];
        x[b] ^= x[c];
        x[b] = x[b] << 7 | x[b] >> 25;
    }
    private void Refill() {
        int word;
        uint[] x;
        ulong counter;
        int column, round;
        uint[] constants = new uint[]{1634760805u, 857760878u, 2036477234u, 1797285236u};
        counter = converter.BytesToULong(state, 48);
        for (column = 0; column < 8; column++) {
            x = new uint[16];
            System.Array.Copy(constants, 0, x, 0, 4);
            System.Array.Copy(converter.BytesToUIntArray(state, 0, 12), 0, x, 4, 12);
            // The counter is mixed in by xor with input words 14 and 15 rather than replacing
            // them.
            x[14] ^= (uint)counter;
            x[15] ^= (uint)(counter >> 32);
            for (round = 0; round < 10; round++) {
                QuarterRound(x, 0, 4, 8, 12);
                QuarterRound(x, 1, 5, 9, 13);
                QuarterRound(x, 2, 6, 10, 14);
                QuarterRound(x, 3, 7, 11, 15);
                QuarterRound(x, 0, 5, 10, 15);
                QuarterRound(x, 1, 6, 11, 12);
                QuarterRound(x, 2, 7, 8, 13);
                QuarterRound(x, 3, 4, 9, 14);
            }
            // After the rounds the input words are added back. Words 14 and 15 recompute the same
            // xor of state and counter that was used as input.
            word = 0;
            for (; word < 4; word++) {
                x[word] += constants[word];
            }
            word = 4;
            for (; word < 14; word++) {
                x[word] += converter.BytesToUInt(state, 4 * word - 16);
            }
            x[14] += converter.BytesToUInt(state, 40) ^ (uint)counter;
            x[15] += converter.BytesToUInt(state, 44) ^ (uint)(counter >> 32);
            counter++;
            word = 0;
            // Output is interleaved: byte k of word w from pass c lands at 32*w + 4*c + k. Each
            // 32-byte row therefore holds one word from all eight blocks. For example, word 1 of
            // pass 2 starts at offset 40.
            for (; word < 16; word++) {
                block[(column << 2) + (word << 5)] = (byte)x[word];
                block[(column << 2) + (word << 5) + 1] = (byte)(x[word] >> 8);
                block[(column << 2) + (word << 5) + 2] = (byte)(x[word] >> 16);
                block[(column << 2) + (word << 5) + 3] = (byte)(x[word] >> 24);
            }
        }
        System.Array.Copy(converter.LongToBytes(counter), 0, state, 48, 8);
        position = 0;
    }
    internal void NextBytes(byte[] output, int offset, int count) {
        int index = offset;
        while (count > 0) {
            int available = block.Length - position;
            if (available > count) {
                available = count;
            }
            System.Array.Copy(block, position, output, index, available);
            index += available;
            count -= available;
            position += available;
            if (position == block.Length) {
                Refill();
            }
        }
    }
    internal ulong NextUInt64() {
        int start = position;
        // If fewer than ten bytes remain, the buffer is refilled and the leftover bytes are
        // skipped. At position 503 a refill happens; at position 502, bytes 502 to 509 are read.
        if (start >= block.Length - 9) {
            Refill();
            start = 0;
        }
        position = start + 8;
        return block[start] | (ulong)block[start + 1] << 8 | (ulong)block[start + 2] << 16 | (ulong)block[start + 3] << 24 | (ulong)block[start + 4] << 32 | (ulong)block[start + 5] << 40 | (ulong)block[start + 6] << 48 | (ulong)block[start + 7] << 56;
    }
    internal uint NextByte() {
        // Reading the last byte triggers a refill right away, so position always stays inside the
        // buffer.
        byte value = block[position++];
        if (position == block.Length) {
            Refill();
        }
        return value;
    }
}
