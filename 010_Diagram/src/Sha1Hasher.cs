/*
 * Computes SHA-1 digests of byte arrays. ComputeHash feeds the whole input to HashCore, which
 * compresses each full 64-byte block with ProcessBlock and keeps the remaining tail in buffer.
 * HashFinal then pads that tail through PadAndProcess and packs the five state words into a
 * 20-byte big-endian digest. The state, buffer, byte count and schedule are fields shared by every
 * call on an instance, and Initialize resets them after each digest so the instance can be reused.
 */
using System;
internal sealed class Sha1Hasher {
    private uint[] state;

    /// <summary>
    /// Counts the bytes already compressed, always a multiple of 64. Padding adds the unprocessed
    /// tail to this count to get the message length.
    /// </summary>
    private ulong processedBytes;

    private byte[] buffer;

    private int bufferLength;

    /// <summary>
    /// The 80-word message schedule, refilled for every block.
    /// </summary>
    private uint[] schedule;

    private byte[] hashValue;

    public Sha1Hasher() {
        state = new uint[5];
        buffer = new byte[64];
        schedule = new uint[80];
        Initialize();
    }

    public byte[] ComputeHash(byte[] data) {
        if (data == null) {
            // A null array throws, while an empty array is valid and produces one padded block.
            throw new ArgumentNullException(StringTable.GetString2(-231305693));
        }
        HashCore(data, 0, data.Length);
        hashValue = HashFinal();
        // The reset comes after the digest is copied out, so the next ComputeHash starts from the
        // initial state.
        Initialize();
        return hashValue;
    }

    private void HashCore(byte[] data, int offset, int count) {
        // Only reached with leftover bytes. Either the new data fits into the buffer and is kept,
        // or the buffer is filled up to 64 bytes and compressed first.
        if (bufferLength != 0) {
            int free = 64 - bufferLength;
            if (count < free) {
                Buffer.BlockCopy(data, offset, buffer, bufferLength, count);
                bufferLength += count;
                return;
            }
            Buffer.BlockCopy(data, offset, buffer, bufferLength, free);
            ProcessBlock(buffer, 0);
            bufferLength = 0;
            offset += free;
            count -= free;
        }
        // Example with an empty buffer and 150 bytes: whole is 128, so two blocks are compressed
        // and the remaining 22 bytes are copied into buffer.
        int whole = count - count % 64;
        for (int position = 0; position < whole; position += 64) {
            ProcessBlock(data, offset + position);
        }
        int rest = count % 64;
        if (rest != 0) {
            Buffer.BlockCopy(data, offset + whole, buffer, 0, rest);
            bufferLength = rest;
        }
    }

    private byte[] HashFinal() {
        byte[] digest = new byte[20];
        PadAndProcess(buffer, 0, bufferLength);
        for (int word = 0; word < 5; word++) {
            for (int part = 0; part < 4; part++) {
                // Each word is written big-endian. For example, a word 0x67452301 yields the bytes
                // 0x67, 0x45, 0x23, 0x01.
                digest[word * 4 + part] = (byte)(state[word] >> (8 * (3 - part)));
            }
        }
        return digest;
    }

    private void Initialize() {
        processedBytes = 0ul;
        bufferLength = 0;
        state[0] = 0x67452301u;
        state[1] = 0xEFCDAB89u;
        state[2] = 0x98BADCFEu;
        state[3] = 0x10325476u;
        state[4] = 0xC3D2E1F0u;
    }

    private void ProcessBlock(byte[] data, int offset) {
        processedBytes += 64ul;
        for (int t = 0; t < 16; t++) {
            int p = offset + 4 * t;
            // Reads four input bytes big-endian into each of the first 16 schedule words.
            schedule[t] = (uint)data[p] << 24 | (uint)data[p + 1] << 16 | (uint)data[p + 2] << 8 | data[p + 3];
        }
        for (int t = 16; t < 80; t++) {
            uint mixed = schedule[t - 3] ^ schedule[t - 8] ^ schedule[t - 14] ^ schedule[t - 16];
            // Rotates the XOR of four earlier words left by 1 bit.
            schedule[t] = mixed << 1 | mixed >> 31;
        }
        uint a = state[0];
        uint b = state[1];
        uint c = state[2];
        uint d = state[3];
        uint e = state[4];
        for (int t = 0; t < 80; t++) {
            uint mix;
            uint constant;
            if (t < 20) {
                // For each bit, this picks c where b is 1 and d where b is 0.
                mix = (c ^ d) & b ^ d;
                constant = 0x5A827999u;
            } else if (t < 40) {
                mix = b ^ c ^ d;
                constant = 0x6ED9EBA1u;
            } else if (t < 60) {
                // Each result bit is the majority of the b, c and d bits.
                mix = b & c | b & d | c & d;
                constant = 0x8F1BBCDCu;
            } else {
                mix = b ^ c ^ d;
                constant = 0xCA62C1D6u;
            }
            // a is rotated left by 5 bits. Below, b is rotated left by 30 bits as it moves into c.
            uint next = (a << 5 | a >> 27) + mix + e + constant + schedule[t];
            e = d;
            d = c;
            c = b << 30 | b >> 2;
            b = a;
            a = next;
        }
        state[0] += a;
        state[1] += b;
        state[2] += c;
        state[3] += d;
        state[4] += e;
    }

    private void PadAndProcess(byte[] data, int offset, int count) {
        ulong totalBytes = processedBytes + (ulong)count;
        // Example of one block: after 64 processed bytes a 20-byte tail gives a total of 84, 84 &
        // 63 = 20, padding = 36, and a block of 64 bytes. Example of two blocks: a 60-byte tail
        // gives padding -4 + 64 = 60 and a block of 128 bytes. A tail of exactly 56 bytes gives
        // padding 0, which also becomes 64.
        int padding = 56 - (int)(totalBytes & 63ul);
        if (padding < 1) {
            padding += 64;
        }
        byte[] block = new byte[count + padding + 8];
        for (int n = 0; n < count; n++) {
            block[n] = data[n + offset];
        }
        // Sets the single marker byte 0x80 after the data. The remaining padding bytes are already
        // zero because the array is new.
        block[count] = 128;
        // The length is written in bits (bytes shifted left by 3), big-endian, in the last 8 bytes
        // of the block.
        WriteLength(totalBytes << 3, block, count + padding);
        ProcessBlock(block, 0);
        if (count + padding + 8 == 128) {
            ProcessBlock(block, 64);
        }
    }

    internal void WriteLength(ulong length, byte[] target, int offset) {
        for (int shift = 56; shift >= 0; shift -= 8) {
            target[offset++] = (byte)(length >> shift);
        }
    }
}
