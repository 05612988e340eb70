/*
 * Computes a SHA-512-style digest as a HashAlgorithm. HashCore feeds input through a 128-byte
 * carry buffer so that ProcessBlock only ever sees whole blocks. HashFinal pads the leftover bytes
 * with the message bit length before compressing them. The chaining state and the count of
 * full-block bytes are shared across these steps, and the digest is all but the last two state
 * words, written big-endian.
 */
using System;

internal sealed partial class Sha512Hash2 : System.Security.Cryptography.HashAlgorithm {
    private byte[] buffer;
    private int bufferLength;
    /// <summary>
    /// Counts only bytes of full blocks already compressed; the carried tail is added in at padding
    /// time.
    /// </summary>
    private long processedBytes;
    private ulong[]? state;
    private static ulong[] roundConstants;

    protected override void HashCore(byte[] array, int ibStart, int cbSize) {
        int offset;
        // Tops up a partly filled buffer first. Example: with 100 bytes carried and 50 arriving,
        // 28 complete the block and the remaining 22 go through the steps below.
        if (bufferLength > 0) {
            if (cbSize < 128 - bufferLength) {
                System.Array.Copy(array, ibStart, buffer,
                    bufferLength, cbSize);
                bufferLength += cbSize;
                return;
            }

            offset = 128 - bufferLength;
            System.Array.Copy(array, ibStart, buffer,
                bufferLength, offset);
            ProcessBlock(buffer, 0);
            processedBytes += 128L;
            bufferLength = 0;
            ibStart += offset;
            cbSize -= offset;
        }

        // Compresses whole blocks straight from the caller's array. Example: 300 bytes gives
        // blocks at 0 and 128 and leaves a 44-byte tail.
        for (offset = 0; offset < cbSize - cbSize % 128; offset += 128) {
            ProcessBlock(array, ibStart + offset);
            processedBytes += 128L;
        }

        int remainder = cbSize % 128;
        if (remainder != 0) {
            System.Array.Copy(array, cbSize - remainder + ibStart, buffer,
                0, remainder);
            bufferLength = remainder;
        }
    }

    protected override byte[] HashFinal() {
        return FinalizeHash(buffer, 0, bufferLength);
    }

    private void ProcessBlock(byte[] block, int offset) {
        int round;
        ulong[] schedule = new ulong[80];
        ulong a = state![0];
        ulong e,
            b = state[1],
            c = state[2],
            f,
            g,
            d = state[3];
        e = state[4];
        f = state[5];
        g = state[6];
        ulong h = state[7];
        ulong[] words = ToUInt64Array(block, offset, 128);
        System.Array.Copy(words, 0, schedule, 0, words.Length);
        for (round = 16; round < 80; round++) {
            // Expands the schedule. Each word mixes rotations of the word two back (19, 61, shift
            // 6) and fifteen back (1, 8, shift 7) with the words seven and sixteen back, all
            // wrapping mod 2^64.
            schedule[round] = (((schedule[round - 2] >> 19) | (schedule[round - 2] << 45)) ^
                    ((schedule[round - 2] >> 61) | (schedule[round - 2] << 3)) ^ (schedule[round - 2] >> 6)) +
                   schedule[round - 7]
                   + (((schedule[round - 15] >> 1) | (schedule[round - 15] << 63)) ^
                       ((schedule[round - 15] >> 8) | (schedule[round - 15] << 56)) ^
                       (schedule[round - 15] >> 7)) + schedule[round - 16];
        }

        for (round = 0; round < 80; round++) {
            ulong t1 = h + (((e >> 14) | (e << 50)) ^ ((e >> 18) | (e << 46)) ^
                              ((e >> 41) | (e << 23))) + (e & f ^ ~e & g) +
                      roundConstants[round] + schedule[round];
            ulong t2 = (((a >> 28) | (a << 36)) ^ ((a >> 34) | (a << 30)) ^
                          ((a >> 39) | (a << 25))) + (a & b ^ a & c ^ b & c);
            h = g;
            g = f;
            f = e;
            e = d + t1;
            d = c;
            c = b;
            b = a;
            a = t1 + t2;
        }

        // Adding into the state, rather than replacing it, chains this block to every earlier one.
        state[0] += a;
        state[1] += b;
        state[2] += c;
        state[3] += d;
        state[4] += e;
        state[5] += f;
        state[6] += g;
        state[7] += h;
    }

    private byte[] FinalizeHash(byte[] data, int offset, int count) {
        PadAndProcess(data, offset, count);
        System.Collections.Generic.List<byte> result = new System.Collections.Generic.List<byte>();
        // Stops two words short of the state's length, so the final two words are left out of the
        // digest.
        for (int i = 0; i < state!.Length - 2; i++) {
            byte[] bytes = ToByteArray(new[] {
                state[i]
            }, 0, 1);
            result.AddRange(bytes);
        }

        return result.ToArray();
    }

    private void PadAndProcess(byte[] data, int offset, int count) {
        // padding is the fill, including the 0x80 marker, that makes the data end 16 bytes before
        // a block boundary. Example: 5 tail bytes with nothing processed give 107 and a 128-byte
        // block. 112 tail bytes give 0, which leaves no room for the marker, so 128 is added and
        // the block becomes 256 bytes.
        int padding = (int)((long)count + processedBytes & 127L);
        padding = 112 - padding;
        if (padding < 1) {
            padding += 128;
        }

        byte[] block = new byte[count + padding + 16];
        System.Array.Copy(data, offset, block, 0, count);
        block[count] = 128;
        // The bit length (bytes times 8) fills the last 8 bytes big-endian; the 8 bytes before it
        // stay zero, completing the 16-byte length field.
        System.Array.Copy(
            ToByteArray(
                new[] {
                    ((ulong)processedBytes + (ulong)count) * 8
                }, 0, 1), 0, block, block.Length - 8, 8);
        ProcessBlock(block, 0);
        // count is under 128, so the block is 128 or 256 bytes and at most two compressions are
        // needed.
        if (block.Length == 256) {
            ProcessBlock(block, 128);
        }
    }

    private static ulong[] ToUInt64Array(byte[] data, int offset, int count) {
        if (count + offset > data.Length) {
            throw new ArgumentException(StringTable.bjbg(391536562));
        }

        if (count % 8 != 0) {
            throw new ArgumentException(StringTable.bjbg(
                391536579));
        }

        ulong[] words = new ulong[count / 8];
        int index = 0;
        int position = offset;
        while (index < words.Length) {
            // Builds each word big-endian: the bytes 00 00 00 00 00 00 00 01 give 1.
            words[index] = ((ulong)(data[position++] & 255) << 56) |
                           ((ulong)(data[position++] & 255) << 48) |
                           ((ulong)(data[position++] & 255) << 40) |
                           ((ulong)(data[position++] & 255) << 32) |
                           ((ulong)(data[position++] & 255) << 24) |
                           ((ulong)(data[position++] & 255) << 16) |
                           ((ulong)(data[position++] & 255) << 8) |
                           (ulong)(data[position++] & 255);
            index++;
        }

        return words;
    }

    private static byte[] ToByteArray(ulong[]? values, int offset, int count) {
        if (count + offset > values!.Length) {
            throw new ArgumentException(StringTable.bjbg(
                391536604));
        }

        // Keeps count * 8 within int range: 268435455 * 8 = 2147483640, just under int.MaxValue.
        if (count > 268435455) {
            throw new ArgumentOutOfRangeException(StringTable.bjbg(
                391910349));
        }

        byte[] bytes = new byte[count * 8];
        for (int i = offset; i < offset + count; i++) {
            for (int j = 0; j < 8; j++) {
                // Writes the low byte of each word last, matching the big-endian order used by
                // ToUInt64Array.
                bytes[(i - offset) * 8 + 7 - j] = (byte)(values[i] >> j * 8);
            }
        }

        return bytes;
    }

    public static Sha512Hash2 Create() {
        return new Sha512Hash2();
    }
}
