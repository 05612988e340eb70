/*
 * Computes a SHA-1 digest of a byte array in one call. ComputeHash passes the data to HashCore,
 * which processes whole 64-byte blocks and keeps any remainder in the buffer. FinalizeHash then
 * pads that remainder with the bit length and writes the five state words big-endian into 20
 * bytes. Initialize resets the state afterwards so the same instance can hash again. The state,
 * buffer and word schedule are shared instance fields, so one instance must not hash on two
 * threads at once.
 */
using System;

internal sealed class Sha1Hasher9
{
    private uint[] state = new uint[5];

    private ulong processedLength;

    private byte[] buffer = new byte[64];

    private int bufferLength;

    private uint[] words = new uint[80];

    private byte[] hashValue;

    internal Sha1Hasher9()
    {
        Initialize();
    }

    /// <summary>
    /// Null input throws. An empty array still yields a digest, because the padding alone forms one
    /// block.
    /// </summary>
    internal byte[] ComputeHash(byte[] data)
    {
        if (data == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580323218));
        }
        HashCore(data, 0, data.Length);
        hashValue = FinalizeHash();
        Initialize();
        return hashValue;
    }

    private void HashCore(byte[] data, int offset, int count)
    {
        // Bytes left from an earlier call are topped up to a full block first. If the new data
        // cannot fill that block, it is only appended.
        if (bufferLength != 0)
        {
            if (count < 64 - bufferLength)
            {
                Buffer.BlockCopy(data, offset, buffer, bufferLength, count);
                bufferLength += count;
                return;
            }
            int filled = 64 - bufferLength;
            Buffer.BlockCopy(data, offset, buffer, bufferLength, filled);
            ProcessBlock(buffer, 0);
            bufferLength = 0;
            offset += filled;
            count -= filled;
        }
        int i;
        // Processes count rounded down to a multiple of 64; for example, count 150 runs blocks at
        // offsets 0 and 64 and leaves 22 bytes.
        for (i = 0; i < count - count % 64; i += 64)
        {
            ProcessBlock(data, offset + i);
        }
        if (count % 64 != 0)
        {
            // In that example the 22 leftover bytes start at offset plus 128 and wait in the
            // buffer for padding.
            Buffer.BlockCopy(data, count - count % 64 + offset, buffer, 0, count % 64);
            bufferLength = count % 64;
        }
    }

    private byte[] FinalizeHash()
    {
        byte[] result = new byte[20];
        PadAndProcess(buffer, 0, bufferLength);
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // Each state word is written big-endian; j 0 takes the top byte through a shift of
                // 24.
                result[i * 4 + j] = (byte)(state[i] >> 8 * (3 - j));
            }
        }
        return result;
    }

    private void Initialize()
    {
        processedLength = 0uL;
        bufferLength = 0;
        // These are the standard SHA-1 initial hash values.
        state[0] = 1732584193u;
        state[1] = 4023233417u;
        state[2] = 2562383102u;
        state[3] = 271733878u;
        state[4] = 3285377520u;
    }

    private void ProcessBlock(byte[] data, int offset)
    {
        // Counts whole-block bytes only; padding adds the buffered remainder to get the total
        // message length.
        processedLength += 64uL;
        for (int i = 0; i < 16; i++)
        {
            words[i] = ((uint)data[offset + i * 4] << 24) | ((uint)data[offset + i * 4 + 1] << 16) | ((uint)data[offset + i * 4 + 2] << 8) | data[offset + i * 4 + 3];
        }
        // Expands 16 message words to 80, each the XOR of four earlier words rotated left by one
        // bit.
        for (int i = 16; i < 80; i++)
        {
            words[i] = (words[i - 3] ^ words[i - 8] ^ words[i - 14] ^ words[i - 16]) << 1 | (words[i - 3] ^ words[i - 8] ^ words[i - 14] ^ words[i - 16]) >> 31;
        }
        uint workA = state[0];
        uint workB = state[1];
        uint workC = state[2];
        uint workD = state[3];
        uint workE = state[4];
        for (int i = 0; i < 80; i++)
        {
            uint mix;
            uint constant;
            // The 80 rounds use four round functions and constants in groups of 20, as SHA-1
            // defines.
            if (i < 20)
            {
                mix = ((workC ^ workD) & workB) ^ workD;
                constant = 1518500249u;
            }
            else if (i < 40)
            {
                mix = workB ^ workC ^ workD;
                constant = 1859775393u;
            }
            else if (i < 60)
            {
                mix = (workB & workC) | (workB & workD) | (workC & workD);
                constant = 2400959708u;
            }
            else
            {
                mix = workB ^ workC ^ workD;
                constant = 3395469782u;
            }
            uint temp = workE + ((workA << 5) | (workA >> 27)) + mix + constant + words[i];
            workE = workD;
            workD = workC;
            workC = (workB << 30) | (workB >> 2);
            workB = workA;
            workA = temp;
        }
        state[0] += workA;
        state[1] += workB;
        state[2] += workC;
        state[3] += workD;
        state[4] += workE;
    }

    private void PadAndProcess(byte[] data, int offset, int count)
    {
        ulong totalLength = processedLength + (ulong)count;
        // The zero fill is sized so the length field ends on a 64-byte boundary. With 22 bytes
        // buffered, padLength is 34, giving 22 + 34 + 8 = 64. With 60 buffered it is -4, raised to
        // 60, giving 128 and two blocks.
        int padLength = 56 - (int)(totalLength & 0x3F);
        if (padLength < 1)
        {
            padLength += 64;
        }
        byte[] block = new byte[count + padLength + 8];
        for (int i = 0; i < count; i++)
        {
            block[i] = data[i + offset];
        }
        // The 0x80 byte marks the end of the message, just before the zero fill.
        block[count] = 128;
        for (int i = count + 1; i < count + padLength; i++)
        {
            block[i] = 0;
        }
        // The length is stored in bits, hence the shift by 3.
        ulong bitLength = totalLength << 3;
        WriteLength(bitLength, block, count + padLength);
        ProcessBlock(block, 0);
        if (count + padLength + 8 == 128)
        {
            ProcessBlock(block, 64);
        }
    }

    /// <summary>
    /// Writes the 64-bit length big-endian into eight bytes, here the last eight of the padded
    /// block.
    /// </summary>
    internal void WriteLength(ulong length, byte[] target, int offset)
    {
        target[offset++] = (byte)(length >> 56);
        target[offset++] = (byte)(length >> 48);
        target[offset++] = (byte)(length >> 40);
        target[offset++] = (byte)(length >> 32);
        target[offset++] = (byte)(length >> 24);
        target[offset++] = (byte)(length >> 16);
        target[offset++] = (byte)(length >> 8);
        target[offset] = (byte)length;
    }
}
