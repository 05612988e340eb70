/*
 * Computes a SHA-1 digest of a whole byte array. ComputeHash passes the input to Update, which
 * runs TransformBlock on each full 64-byte block and keeps any leftover bytes in buffer.
 * GetFinalHash then pads those leftover bytes through TransformFinalBlock and writes the five
 * state words out as 20 bytes. The context, streamPosition, inputLength and buffer fields carry
 * state between these calls. Reset must run before the next hash, and ComputeHash runs it itself,
 * so one instance can be reused but must not serve two calls at once.
 */
using System;

/// <summary>
/// Sha1.
/// </summary>
internal sealed class Sha1Hasher
{
    /// <summary>
    /// The block size.
    /// </summary>
    private const int BlockSize = 64;

    /// <summary>
    /// The context.
    /// </summary>
    private uint[] context;

    /// <summary>
    /// The stream pos.
    /// </summary>
    private long streamPosition;

    /// <summary>
    /// The buffer.
    /// </summary>
    private byte[] buffer;

    /// <summary>
    /// The input len.
    /// </summary>
    private int inputLength;

    /// <summary>
    /// The work buffer.
    /// </summary>
    private uint[] workBuffer;

    /// <summary>
    /// The computed hash.
    /// </summary>
    private byte[] hashValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="Sha1Hasher"/> class.
    /// </summary>
    public Sha1Hasher()
    {
        // The context holds the five 32-bit chaining words, the buffer holds one partial 64-byte
        // block, and the work buffer holds the 80-word message schedule.
        context = new uint[5];
        // data buffer
        buffer = new byte[64];
        // Workspace
        workBuffer = new uint[80];
        // Reset loads the initial state words, so a new instance can hash right away.
        Reset(); // ready to go
    }

    /// <summary>
    /// Computes the Sha1 hash.
    /// </summary>
    /// <returns>The computed Sha1 hash.</returns>
    /// <param name="value">The data to be hashed.</param>
    public byte[] ComputeHash(byte[] value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("input");
        }

        // The whole input goes through one Update call. An empty array processes no blocks and
        // leaves nothing in the buffer, so the digest covers padding alone.
        this.Update(value, 0, value.Length);
        // The result is also kept in hashValue before the state is reset.
        this.hashValue = this.GetFinalHash();
        // Without this reset, the next ComputeHash would continue from the finished state and give
        // a wrong digest.
        this.Reset();
        return this.hashValue;
    }

    /// <summary>
    /// Update the context with the input data.
    /// </summary>
    /// <param name="input">Input data for the update.</param>
    /// <param name="inputOffset">Offset into the input data.</param>
    /// <param name="inputLen">Input data size.</param>
    private void Update(byte[] input, int inputOffset, int inputLen)
    {
        // inputLength counts the bytes already waiting in the buffer, from 0 to 63. It is nonzero
        // only when an earlier Update left a partial block.
        if (inputLength != 0)
        {
            // If the new data cannot fill the waiting block, it is only appended to it. Data that
            // exactly fills the block goes on and is transformed.
            if (inputLen < (64 - inputLength))
            {
                System.Array.Copy(input, inputOffset, buffer, inputLength, inputLen);
                inputLength += inputLen;
                return;
            }

            // Enough bytes are taken to fill the buffer to 64. The block is hashed, and the offset
            // and length move past those bytes, so the loop below starts on fresh input.
            int remaining = 64 - inputLength;
            System.Array.Copy(input, inputOffset, buffer, inputLength, remaining);
            TransformBlock(buffer, 0);
            inputLength = 0;
            inputOffset += remaining;
            inputLen -= remaining;
        }

        int i = 0;
        // The loop runs over the largest multiple of 64 in the remaining length. For 150 fresh
        // bytes it hashes offsets 0 and 64, and 22 bytes are left over.
        while (i < ((inputLen - (inputLen % 64))))
        {
            // Full blocks are hashed straight from the input array, without copying them into the
            // buffer.
            TransformBlock(input, inputOffset + i);
            i += 64;
        }

        if ((inputLen % 64) != 0)
        {
            // The tail begins right after the last full block. In the 150-byte case, bytes 128 to
            // 149 go to buffer positions 0 to 21 and inputLength becomes 22.
            Array.Copy(input, inputLen - (inputLen % 64) + inputOffset, buffer, 0, inputLen % 64);
            inputLength = inputLen % 64;
        }
    }

    /// <summary>
    /// Get the final Sha1 value.
    /// </summary>
    /// <returns>The result as a byte array.</returns>
    private byte[] GetFinalHash()
    {
        var result = new byte[20];
        // The leftover bytes are padded and the length is appended before the state words are
        // read, so the context holds the final values when they are read.
        this.TransformFinalBlock(buffer, 0, inputLength);
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // Each state word is written most significant byte first. A word of 0x67452301
                // gives the bytes 67, 45, 23 and 01, and word i fills bytes 4i to 4i+3.
                result[(i * 4) + j] = (byte)(context[i] >> (8 * (3 - j)));
            }
        }

        return result;
    }

    /// <summary>
    /// Resets all values for next use.
    /// </summary>
    private void Reset()
    {
        // The buffer contents are not cleared. Setting inputLength to zero is enough, because only
        // that many bytes are ever read from the buffer.
        streamPosition = 0;
        inputLength = 0;
        // These are the standard SHA-1 initial state values. Together with a streamPosition of
        // zero they make the hasher equal to a new one.
        context[0] = 0x67452301;
        context[1] = 0xefcdab89;
        context[2] = 0x98badcfe;
        context[3] = 0x10325476;
        context[4] = 0xc3d2e1f0;
    }

    /// <summary>
    /// Transform the data block for the final result.
    /// </summary>
    /// <param name="block">The current data block.</param>
    /// <param name="offset">Offset into the data block.</param>
    private void TransformBlock(byte[] block, int offset)
    {
        // Expand the message array
        this.streamPosition += 64;
        // streamPosition goes up by 64 for each block, including the padding blocks of the final
        // step, so it counts every byte hashed so far in whole blocks.
        uint a, b, c, d, e;
        int i = 0;
        // The first 16 schedule words are the block read as big-endian 32-bit words. Bytes 01 02
        // 03 04 give 0x01020304.
        while (i < 16)
        {
            int j = offset + (4 * i);
            workBuffer[i] = (uint)((block[j] << 24) | (block[j + 1] << 16) | (block[j + 2] << 8) | block[j + 3]);
            i++;
        }

        i = 16;
        while (i < 80)
        {
            // Each later word is the XOR of the words 3, 8, 14 and 16 places back, rotated left by
            // one bit, which fills all 80 slots.
            uint temp = workBuffer[i - 3] ^ workBuffer[i - 8] ^ workBuffer[i - 14] ^ workBuffer[i - 16];
            uint shift_left = temp << 1;
            uint shift_right = temp >> (32 - 1);
            workBuffer[i] = shift_left | shift_right;
            i++;
        }

        // The working variables start from the current chaining state, and the state itself stays
        // unchanged until the block is finished.
        a = context[0];
        b = context[1];
        c = context[2];
        d = context[3];
        e = context[4];
        // The 80 steps are unrolled. In each step the variable in the e role gains a
        // left-rotate-by-5 of a, a round function, a round constant and one schedule word. The
        // roles of the variables then shift instead of their values being moved.
        e += ((a << 5) | (a >> (32 - 5))) + ((c ^ d) & b ^ d) + 0x5a827999 + workBuffer[0];
        // A left rotation by 30 is the same as a right rotation by 2, and it is applied to the
        // variable that just served in the b role.
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + ((b ^ c) & a ^ c) + 0x5a827999 + workBuffer[1];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + ((a ^ b) & e ^ b) + 0x5a827999 + workBuffer[2];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + ((e ^ a) & d ^ a) + 0x5a827999 + workBuffer[3];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + ((d ^ e) & c ^ e) + 0x5a827999 + workBuffer[4];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + ((c ^ d) & b ^ d) + 0x5a827999 + workBuffer[5];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + ((b ^ c) & a ^ c) + 0x5a827999 + workBuffer[6];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + ((a ^ b) & e ^ b) + 0x5a827999 + workBuffer[7];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + ((e ^ a) & d ^ a) + 0x5a827999 + workBuffer[8];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + ((d ^ e) & c ^ e) + 0x5a827999 + workBuffer[9];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + ((c ^ d) & b ^ d) + 0x5a827999 + workBuffer[10];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + ((b ^ c) & a ^ c) + 0x5a827999 + workBuffer[11];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + ((a ^ b) & e ^ b) + 0x5a827999 + workBuffer[12];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + ((e ^ a) & d ^ a) + 0x5a827999 + workBuffer[13];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + ((d ^ e) & c ^ e) + 0x5a827999 + workBuffer[14];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + ((c ^ d) & b ^ d) + 0x5a827999 + workBuffer[15];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + ((b ^ c) & a ^ c) + 0x5a827999 + workBuffer[16];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + ((a ^ b) & e ^ b) + 0x5a827999 + workBuffer[17];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + ((e ^ a) & d ^ a) + 0x5a827999 + workBuffer[18];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + ((d ^ e) & c ^ e) + 0x5a827999 + workBuffer[19];
        c = (c << 30) | (c >> (32 - 30));
        // Steps 20 to 39 use the XOR of the three other variables, with their own round constant.
        e += ((a << 5) | (a >> (32 - 5))) + (b ^ c ^ d) + 0x6ed9eba1 + workBuffer[20];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + (a ^ b ^ c) + 0x6ed9eba1 + workBuffer[21];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + (e ^ a ^ b) + 0x6ed9eba1 + workBuffer[22];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + (d ^ e ^ a) + 0x6ed9eba1 + workBuffer[23];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + (c ^ d ^ e) + 0x6ed9eba1 + workBuffer[24];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + (b ^ c ^ d) + 0x6ed9eba1 + workBuffer[25];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + (a ^ b ^ c) + 0x6ed9eba1 + workBuffer[26];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + (e ^ a ^ b) + 0x6ed9eba1 + workBuffer[27];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + (d ^ e ^ a) + 0x6ed9eba1 + workBuffer[28];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + (c ^ d ^ e) + 0x6ed9eba1 + workBuffer[29];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + (b ^ c ^ d) + 0x6ed9eba1 + workBuffer[30];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + (a ^ b ^ c) + 0x6ed9eba1 + workBuffer[31];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + (e ^ a ^ b) + 0x6ed9eba1 + workBuffer[32];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + (d ^ e ^ a) + 0x6ed9eba1 + workBuffer[33];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + (c ^ d ^ e) + 0x6ed9eba1 + workBuffer[34];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + (b ^ c ^ d) + 0x6ed9eba1 + workBuffer[35];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + (a ^ b ^ c) + 0x6ed9eba1 + workBuffer[36];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + (e ^ a ^ b) + 0x6ed9eba1 + workBuffer[37];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + (d ^ e ^ a) + 0x6ed9eba1 + workBuffer[38];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + (c ^ d ^ e) + 0x6ed9eba1 + workBuffer[39];
        c = (c << 30) | (c >> (32 - 30));
        // Steps 40 to 59 use the majority function, in which each bit is set when at least two of
        // the three inputs have it set.
        e += ((a << 5) | (a >> (32 - 5))) + ((b & c) | (b & d) | (c & d)) + 0x8f1bbcdc + workBuffer[40];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + ((a & b) | (a & c) | (b & c)) + 0x8f1bbcdc + workBuffer[41];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + ((e & a) | (e & b) | (a & b)) + 0x8f1bbcdc + workBuffer[42];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + ((d & e) | (d & a) | (e & a)) + 0x8f1bbcdc + workBuffer[43];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + ((c & d) | (c & e) | (d & e)) + 0x8f1bbcdc + workBuffer[44];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + ((b & c) | (b & d) | (c & d)) + 0x8f1bbcdc + workBuffer[45];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + ((a & b) | (a & c) | (b & c)) + 0x8f1bbcdc + workBuffer[46];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + ((e & a) | (e & b) | (a & b)) + 0x8f1bbcdc + workBuffer[47];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + ((d & e) | (d & a) | (e & a)) + 0x8f1bbcdc + workBuffer[48];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + ((c & d) | (c & e) | (d & e)) + 0x8f1bbcdc + workBuffer[49];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + ((b & c) | (b & d) | (c & d)) + 0x8f1bbcdc + workBuffer[50];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + ((a & b) | (a & c) | (b & c)) + 0x8f1bbcdc + workBuffer[51];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + ((e & a) | (e & b) | (a & b)) + 0x8f1bbcdc + workBuffer[52];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + ((d & e) | (d & a) | (e & a)) + 0x8f1bbcdc + workBuffer[53];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + ((c & d) | (c & e) | (d & e)) + 0x8f1bbcdc + workBuffer[54];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + ((b & c) | (b & d) | (c & d)) + 0x8f1bbcdc + workBuffer[55];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + ((a & b) | (a & c) | (b & c)) + 0x8f1bbcdc + workBuffer[56];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + ((e & a) | (e & b) | (a & b)) + 0x8f1bbcdc + workBuffer[57];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + ((d & e) | (d & a) | (e & a)) + 0x8f1bbcdc + workBuffer[58];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + ((c & d) | (c & e) | (d & e)) + 0x8f1bbcdc + workBuffer[59];
        c = (c << 30) | (c >> (32 - 30));
        // Steps 60 to 79 return to the XOR function, with the fourth round constant.
        e += ((a << 5) | (a >> (32 - 5))) + (b ^ c ^ d) + 0xca62c1d6 + workBuffer[60];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + (a ^ b ^ c) + 0xca62c1d6 + workBuffer[61];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + (e ^ a ^ b) + 0xca62c1d6 + workBuffer[62];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + (d ^ e ^ a) + 0xca62c1d6 + workBuffer[63];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + (c ^ d ^ e) + 0xca62c1d6 + workBuffer[64];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + (b ^ c ^ d) + 0xca62c1d6 + workBuffer[65];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + (a ^ b ^ c) + 0xca62c1d6 + workBuffer[66];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + (e ^ a ^ b) + 0xca62c1d6 + workBuffer[67];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + (d ^ e ^ a) + 0xca62c1d6 + workBuffer[68];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + (c ^ d ^ e) + 0xca62c1d6 + workBuffer[69];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + (b ^ c ^ d) + 0xca62c1d6 + workBuffer[70];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + (a ^ b ^ c) + 0xca62c1d6 + workBuffer[71];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + (e ^ a ^ b) + 0xca62c1d6 + workBuffer[72];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + (d ^ e ^ a) + 0xca62c1d6 + workBuffer[73];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + (c ^ d ^ e) + 0xca62c1d6 + workBuffer[74];
        c = (c << 30) | (c >> (32 - 30));
        e += ((a << 5) | (a >> (32 - 5))) + (b ^ c ^ d) + 0xca62c1d6 + workBuffer[75];
        b = (b << 30) | (b >> (32 - 30));
        d += ((e << 5) | (e >> (32 - 5))) + (a ^ b ^ c) + 0xca62c1d6 + workBuffer[76];
        a = (a << 30) | (a >> (32 - 30));
        c += ((d << 5) | (d >> (32 - 5))) + (e ^ a ^ b) + 0xca62c1d6 + workBuffer[77];
        e = (e << 30) | (e >> (32 - 30));
        b += ((c << 5) | (c >> (32 - 5))) + (d ^ e ^ a) + 0xca62c1d6 + workBuffer[78];
        d = (d << 30) | (d >> (32 - 30));
        a += ((b << 5) | (b >> (32 - 5))) + (c ^ d ^ e) + 0xca62c1d6 + workBuffer[79];
        c = (c << 30) | (c >> (32 - 30));
        // The results are added back into the chaining state, wrapping modulo 2^32 as unsigned
        // arithmetic does, so each block builds on all blocks before it.
        context[0] += a;
        context[1] += b;
        context[2] += c;
        context[3] += d;
        context[4] += e;
    }

    /// <summary>
    /// Update the context with a final data block.
    /// </summary>
    /// <param name="data">The current data block.</param>
    /// <param name="offset">Offset into the data block.</param>
    /// <param name="len">Length of the data to use from the block.</param>
    private void TransformFinalBlock(byte[] data, int offset, int len)
    {
        // streamPosition is always a multiple of 64 here, so tot_len % 64 equals len. tot_len is
        // the total message length in bytes.
        long tot_len = streamPosition + len;
        // Padding is chosen so the data, the 0x80 byte, the zeros and an 8-byte length end exactly
        // on a block boundary. For len 20, padding is 36, and 20 + 36 + 8 gives 64.
        int padding_size = 56 - ((int)(tot_len % 64));
        // Fewer than 1 byte of room means the 0x80 marker cannot fit before the length. For len
        // 56, padding becomes 64 and the filled block is 128 bytes, which is two blocks.
        if (padding_size < 1)
        {
            padding_size += 64;
        }

        // The new array starts zeroed, so only the leftover data, the marker byte and the length
        // need writing.
        var fill_block = new byte[len + padding_size + 8];

        // copy the remaining bytes into the work buffer
        for (int i = 0; i < len; i++)
        {
            fill_block[i] = data[i + offset];
        }

        // add the padding and return it
        fill_block[len] = 0x80;
        // This loop writes zeros that the new array already holds. It leaves the contents
        // unchanged.
        for (int i = len + 1; i < (len + padding_size); i++)
        {
            fill_block[i] = 0;
        }

        // add the size
        long size = tot_len << 3;
        // The length is stored in bits, which is the byte count shifted left by 3, as 8 big-endian
        // bytes at the very end of the padded data.
        this.WriteBigEndianLength(size, fill_block, len + padding_size);
        this.TransformBlock(fill_block, 0);
        // Only the lengths 64 and 128 are possible here. The second block is hashed only when the
        // padding overflowed into a second 64-byte block.
        if ((len + padding_size + 8) == 128)
        {
            this.TransformBlock(fill_block, 64);
        }
    }

    /// <summary>
    /// Writes a value as 8 big-endian bytes.
    /// </summary>
    /// <param name="value">Value to be written.</param>
    /// <param name="data">Result array.</param>
    /// <param name="pos">Result position.</param>
    internal void WriteBigEndianLength(long value, byte[] data, int pos)
    {
        // The most significant byte is written first. A bit length of 160 gives seven zero bytes
        // followed by 0xA0.
        data[pos++] = (byte)(value >> 56);
        data[pos++] = (byte)(value >> 48);
        data[pos++] = (byte)(value >> 40);
        data[pos++] = (byte)(value >> 32);
        data[pos++] = (byte)(value >> 24);
        data[pos++] = (byte)(value >> 16);
        data[pos++] = (byte)(value >> 8);
        data[pos] = (byte)value;
    }
}
