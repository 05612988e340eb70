using System;

/// <summary>
/// SHA-1 over a whole byte array. Input is buffered into 64-byte blocks and the digest comes out
/// big-endian. The buffers are instance fields, so one instance must not hash on two threads at
/// once.
/// </summary>
internal sealed class Sha1Hasher {
    /// <summary>
    /// 160 bit result buffer.
    /// </summary>
    private uint[] state;

    /// <summary>
    /// Number of bytes so far.
    /// </summary>
    private ulong byteCount;

    /// <summary>
    /// 512 bit input buffer.
    /// </summary>
    private byte[] buffer;

    /// <summary>
    /// Number of bytes held in <c>buffer</c>.
    /// </summary>
    private int bufferLength;

    /// <summary>
    /// Message schedule words.
    /// </summary>
    private uint[] words;

    /// <summary>
    /// Finish allocates a new array each time, so previously returned digests are not overwritten.
    /// </summary>
    private byte[] result;

    /// <summary>
    /// Constructs the SHA1 instance and initializes the constants.
    /// </summary>
    internal Sha1Hasher() {
        state = new uint[5];
        buffer = new byte[64];
        words = new uint[80];
        Reset();
    }

    /// <summary>
    /// Computes the SHA1 hash.
    /// </summary>
    /// <param name="content">
    /// The content to compute.
    /// </param>
    /// <returns>
    /// The content's SHA1 hash.
    /// </returns>
    internal byte[] ComputeHash(byte[] content) {
        bool isNull = content == null;

        if (isNull) {
            throw new ArgumentNullException(ResourceStrings.GetText(-924304378));
        }

        // Empty input is valid: nothing is buffered and Pad processes one 64-byte padding block.
        Update(content, 0, content.Length);
        result = Finish();
        // Clears the state so the same instance can hash the next input.
        Reset();

        return result;
    }

    /// <summary>
    /// Real update method. Sums up the 64 byte blocks to calculate SHA1.
    /// </summary>
    /// <param name="data">
    /// Buffer containing data.
    /// </param>
    /// <param name="offset">
    /// Offset to start.
    /// </param>
    /// <param name="length">
    /// Length of buffer to use.
    /// </param>
    private void Update(byte[] data, int offset, int length) {
        bool hasPending = bufferLength != 0;

        if (hasPending) {
            // Strict less-than: input that exactly completes the block falls through, so the full
            // block is processed now.
            bool fitsInBuffer = length < 64 - bufferLength;

            if (fitsInBuffer) {
                Buffer.BlockCopy(data, offset, buffer, bufferLength, length);
                bufferLength += length;

                return;
            }

            // Example: 10 bytes pending and 100 arriving gives fill 54, one block processed, and
            // 46 bytes passed to the loop below.
            int fill = 64 - bufferLength;
            Buffer.BlockCopy(data, offset, buffer, bufferLength, fill);
            ProcessBlock(buffer, 0);
            bufferLength = 0;
            offset += fill;
            length -= fill;
        }

        // Only whole blocks are processed here; with 46 bytes left the bound is 0 and nothing
        // runs.
        for (int position = 0; position < length - length % 64; position += 64) {
            ProcessBlock(data, offset + position);
        }

        bool hasRemainder = length % 64 != 0;

        if (hasRemainder) {
            // The tail starts after the last whole block, measured from offset.
            Buffer.BlockCopy(data, length - length % 64 + offset, buffer, 0, length % 64);
            bufferLength = length % 64;
        }
    }

    /// <summary>
    /// Final wrap-up of the calculation.
    /// </summary>
    /// <returns>
    /// An array containing the calculation.
    /// </returns>
    private byte[] Finish() {
        byte[] digest = new byte[20];

        // bufferLength is always below 64 here, since a full buffer is processed in Update.
        Pad(buffer, 0, bufferLength);

        for (int word = 0; word < 5; word++) {
            for (int index = 0; index < 4; index++) {
                digest[word * 4 + index] = (byte)(state[word] >> 8 * (3 - index));
            }
        }

        return digest;
    }

    /// <summary>
    /// Resets the instance for future re-use.
    /// </summary>
    private void Reset() {
        byteCount = 0UL;
        bufferLength = 0;
        // SHA-1 initial hash values, some written in decimal; each must equal the standard word or
        // every digest changes.
        state[0] = 1732584193U;
        state[1] = 0xEFCDAB89U;
        state[2] = 2562383102U;
        state[3] = 271733878U;
        state[4] = 3285377520U;
    }

    /// <summary>
    /// Computes a new 64 byte block.
    /// </summary>
    /// <param name="data">
    /// Buffer to read from.
    /// </param>
    /// <param name="offset">
    /// Offset to start at.
    /// </param>
    private void ProcessBlock(byte[] data, int offset) {
        // Only whole 64-byte blocks come through here, which keeps byteCount a multiple of 64 as
        // Pad expects.
        byteCount += 64UL;

        for (int index = 0; index < 16; index++) {
            words[index] = (uint)data[offset + 4 * index] << 24 | (uint)data[offset + 4 * index + 1] << 16 |
                           (uint)data[offset + 4 * index + 2] << 8                                  |
                           data[offset + 4 * index + 3];
        }

        for (int index = 16; index < 80; index++) {
            uint mixed = words[index - 3] ^ words[index - 8] ^ words[index - 14] ^ words[index - 16];
            words[index] = mixed << 1 | mixed >> 31;
        }

        uint first = state[0];
        uint second = state[1];
        uint third = state[2];
        uint fourth = state[3];
        uint fifth = state[4];

        for (int round = 0; round < 80; round++) {
            uint mix;
            uint constant;

            if (round < 20) {
                // Choose function; (c ^ d) & b ^ d equals (b & c) | (~b & d).
                mix = (third ^ fourth) & second ^ fourth;
                constant = 0x5A827999U;
            } else if (round < 40) {
                mix = second ^ third ^ fourth;
                constant = 0x6ED9EBA1U;
            } else if (round < 60) {
                // Majority function.
                mix = second & third | second & fourth | third & fourth;
                constant = 0x8F1BBCDCU;
            } else {
                mix = second ^ third ^ fourth;
                constant = 0xCA62C1D6U;
            }

            // Additions wrap modulo 2^32 in the default unchecked context.
            uint next = fifth + (first << 5 | first >> 27) + mix + constant + words[round];
            fifth = fourth;
            fourth = third;
            third = second << 30 | second >> 2;
            second = first;
            first = next;
        }

        state[0] += first;
        state[1] += second;
        state[2] += third;
        state[3] += fourth;
        state[4] += fifth;
    }

    /// <summary>
    /// Complete final rounds and pad.
    /// </summary>
    /// <param name="partial">
    /// Buffer to use.
    /// </param>
    /// <param name="offset">
    /// Offset to start at.
    /// </param>
    /// <param name="count">
    /// Bytes in buffer.
    /// </param>
    private void Pad(byte[] partial, int offset, int count) {
        ulong total = byteCount + (ulong)count;
        // Since byteCount is always a multiple of 64, total & 63 equals count. Example: count 20
        // gives padding 36, and 20 + 36 + 8 = 64 bytes.
        int padding = 56 - (int)(total & 63UL);

        // Padding must leave room for the 0x80 byte. Count 55 gives 1, exactly one block. Count 56
        // gives 0, raised to 64, making a 128-byte block.
        if (padding < 1) {
            padding += 64;
        }

        byte[] block = new byte[count + padding + 8];

        for (int index = 0; index < count; index++) {
            block[index] = partial[index + offset];
        }

        block[count] = 0x80;

        for (int index = count + 1; index < count + padding; index++) {
            block[index] = 0;
        }

        ulong bitCount = total << 3;
        WriteLength(bitCount, block, count + padding);
        ProcessBlock(block, 0);

        // The padded block is either 64 or 128 bytes, so at most two blocks run.
        if (count + padding + 8 == 128) {
            ProcessBlock(block, 64);
        }
    }

    /// <summary>
    /// Encodes the bytes into the given array.
    /// </summary>
    /// <param name="value">
    /// Number to encode.
    /// </param>
    /// <param name="into">
    /// where to put them.
    /// </param>
    /// <param name="offset">
    /// offset to start at.
    /// </param>
    internal void WriteLength(ulong value, byte[] into, int offset) {
        // Writes most significant byte first; needs 8 free bytes from offset.
        into[offset++] = (byte)(value >> 56);
        into[offset++] = (byte)(value >> 48);
        into[offset++] = (byte)(value >> 40);
        into[offset++] = (byte)(value >> 32);
        into[offset++] = (byte)(value >> 24);
        into[offset++] = (byte)(value >> 16);
        into[offset++] = (byte)(value >> 8);
        into[offset] = (byte)value;
    }
}
