/*
 * Computes a 16-byte MD4 digest: three rounds of sixteen steps over each 64-byte block, starting
 * from four fixed chaining words. Update keeps partial input in a 64-byte buffer, runs Transform
 * on each full block and keeps a 64-bit bit count split across two uints. Finish appends the
 * padding and the count, encodes the state little-endian into the digest array and calls Reset, so
 * one ComputeHash call covers a whole message. All calls share the instance's buffers and state.
 */
using System;

internal sealed class Md5Hasher
{
    private uint[] state;
    private byte[] buffer;
    private uint[] bitCount;
    private uint[] block;
    private byte[] digest;

    public Md5Hasher()
    {
        state = new uint[4];
        bitCount = new uint[2];
        buffer = new byte[64];
        digest = new byte[16];
        block = new uint[16];
        Reset();
    }

    public byte[] ComputeHash(byte[] inputBuffer)
    {
        return ComputeHash(inputBuffer, 0, inputBuffer.Length);
    }

    /// <summary>
    /// Finish resets the state afterwards, so back-to-back ComputeHash calls are independent, but
    /// input from an earlier lone Update is folded into the next hash.
    /// </summary>
    public byte[] ComputeHash(byte[] buffer, int startPosition, int length)
    {
        Update(buffer, startPosition, length);
        return Finish();
    }

    private void Reset()
    {
        // Zeroes the bit count, loads the four fixed starting words and clears the buffer and
        // scratch block, leaving the object ready for a new message.
        bitCount[0] = 0;
        bitCount[1] = 0;
        state[0] = 0x67452301;
        state[1] = 0xefcdab89;
        state[2] = 0x98badcfe;
        state[3] = 0x10325476;

        System.Array.Clear(buffer, 0, 64);
        System.Array.Clear(block, 0, 16);
    }

    /// <summary>
    /// MD4 block update operation. Continues an MD4 message-digest
    /// operation, processing another message block, and updating the
    /// context.
    /// </summary>
    /// <param name="inputBuffer">Input block</param>
    /// <param name="startPosition">Starting position for block</param>
    /// <param name="dataLength">Length of block</param>
    internal void Update(byte[] inputBuffer, int startPosition, int dataLength)
    {
        // This is the number of bytes already waiting in the buffer: the low bit count divided by
        // 8, modulo 64.
        int mdi = (int)(bitCount[0] >> 3) & 63;
        bitCount[0] += (uint)(dataLength << 3);
        // An unsigned wrap of the low word shows up as a result smaller than what was added, so
        // the high word takes the carry; dataLength >> 29 supplies the bits shifted out of the low
        // word.
        if ((long)bitCount[0] < dataLength << 3)
        {
            bitCount[1]++;
        }

        bitCount[1] += (uint)(dataLength >> 29);
        int gap = 64 - mdi;
        int offset1 = 0;
        // Example: with 10 bytes buffered, 100 new bytes fill the buffer with 54, transform it,
        // find no further full block, and leave 46 buffered.
        if (dataLength >= gap)
        {
            System.Array.Copy(inputBuffer, startPosition, buffer, mdi, gap);
            Transform(state, buffer, 0);

            offset1 = gap;

            for (; offset1 + 63 < dataLength; offset1 += 64)
            {
                Transform(state, inputBuffer, startPosition + offset1);
            }

            mdi = 0;
        }

        // Whatever is left, fewer than 64 bytes, waits in the buffer for the next call.
        System.Array.Copy(inputBuffer, startPosition + offset1, buffer, mdi, dataLength - offset1);
    }

    /// <summary>
    /// MD4 finalization. Ends an MD4 message-digest operation, writing the
    /// the message digest
    /// and resetting the context.
    /// </summary>
    /// <returns>Message digest</returns>
    internal byte[] Finish()
    {
        byte[] count = new byte[8];
        // The count is encoded before padding, because the padding Updates advance bitCount.
        Encode(count, bitCount);
        uint index = (bitCount[0] >> 3) & 0x3f;
        // Pads so the count's 8 bytes end exactly on a block boundary: padLen runs from 1 to 64,
        // so 55 buffered bytes need 1 and 56 need 64.
        int padLen = index < 56 ? (int)(56 - index) : (int)(120 - index);
        Update(CreatePadding(padLen), 0, padLen);
        Update(count, 0, 8);
        Encode(digest, state);
        Reset();

        // The digest field itself is returned, so the next Finish overwrites the array a caller
        // holds.
        return digest;
    }

    private static byte[] CreatePadding(int length)
    {
        // Finish never asks for zero bytes, so it never gets the null result; the first pad byte
        // is 0x80 and the rest stay zero.
        if (length > 0)
        {
            var _PADDING = new byte[length];
            _PADDING[0] = 0x80;
            return _PADDING;
        }

        return null;
    }

    #region MD4 methods

    private static uint F(uint x, uint y, uint z)
    {
        // Bitwise choice: each bit comes from y where x has a 1 and from z where x has a 0.
        return (x & y) | (~x & z);
    }

    private static uint G(uint x, uint y, uint z)
    {
        return (x & y) | (x & z) | (y & z);
    }

    private static uint H(uint x, uint y, uint z)
    {
        return x ^ y ^ z;
    }

    private static uint RotateLeft(uint x, byte n)
    {
        // Rotates left by n bits; every caller passes a shift from 3 to 19.
        return (x << n) | (x >> (32 - n));
    }

    private static void Round1(ref uint a, uint b, uint c, uint d, uint x, byte s)
    {
        uint bitDev = a + F(b, c, d) + x;
        a = RotateLeft(bitDev, s);
    }

    private static void Round2(ref uint a, uint b, uint c, uint d, uint x, byte s)
    {
        uint bitDev = a + G(b, c, d) + x + 0x5a827999;
        a = RotateLeft(bitDev, s);
    }

    private static void Round3(ref uint a, uint b, uint c, uint d, uint x, byte s)
    {
        uint bitDev = a + H(b, c, d) + x + 0x6ed9eba1;
        a = RotateLeft(bitDev, s);
    }

    private static void Encode(byte[] output, uint[] input)
    {
        int i, j;

        // Writes output.Length / 4 words, least significant byte first, so the digest takes all
        // four state words and the count takes both halves of bitCount.
        for (i = 0, j = 0; j < output.Length; i++, j += 4)
        {
            output[j] = (byte)input[i];
            output[j + 1] = (byte)(input[i] >> 8);
            output[j + 2] = (byte)(input[i] >> 16);
            output[j + 3] = (byte)(input[i] >> 24);
        }
    }

    private static void Decode(uint[] output, byte[] input, int inputOffset)
    {
        int i, j;

        // Reads 16 little-endian words from the 64 bytes starting at inputOffset, so the caller
        // must supply that many bytes.
        for (i = 0, j = inputOffset; i < output.Length; i++, j += 4)
            output[i] = input[j]
                        | (uint)input[j + 1] << 8
                        | (uint)input[j + 2] << 16
                        | (uint)input[j + 3] << 24;
    }

    /// <summary>
    /// MD4 basic transformation. Transforms stateblock based on block
    /// </summary>
    /// <param name="state">state block</param>
    /// <param name="block">64-byte input block</param>
    /// <param name="startPosition">Start position in input data</param>
    private void Transform(uint[] state, byte[] block, int startPosition)
    {
        // Works on copies of the state words and adds them back at the end; the 48 steps rotate
        // the roles of a, b, c and d and take the message words in a different order in each
        // round.
        uint a = state[0], b = state[1], c = state[2], d = state[3];

        Decode(this.block, block, startPosition);

        /* Round 1 */
        Round1(ref a, b, c, d, this.block[0], 3); /* 1 */
        Round1(ref d, a, b, c, this.block[1], 7); /* 2 */
        Round1(ref c, d, a, b, this.block[2], 11); /* 3 */
        Round1(ref b, c, d, a, this.block[3], 19); /* 4 */
        Round1(ref a, b, c, d, this.block[4], 3); /* 5 */
        Round1(ref d, a, b, c, this.block[5], 7); /* 6 */
        Round1(ref c, d, a, b, this.block[6], 11); /* 7 */
        Round1(ref b, c, d, a, this.block[7], 19); /* 8 */
        Round1(ref a, b, c, d, this.block[8], 3); /* 9 */
        Round1(ref d, a, b, c, this.block[9], 7); /* 10 */
        Round1(ref c, d, a, b, this.block[10], 11); /* 11 */
        Round1(ref b, c, d, a, this.block[11], 19); /* 12 */
        Round1(ref a, b, c, d, this.block[12], 3); /* 13 */
        Round1(ref d, a, b, c, this.block[13], 7); /* 14 */
        Round1(ref c, d, a, b, this.block[14], 11); /* 15 */
        Round1(ref b, c, d, a, this.block[15], 19); /* 16 */

        /* Round 2 */
        Round2(ref a, b, c, d, this.block[0], 3); /* 17 */
        Round2(ref d, a, b, c, this.block[4], 5); /* 18 */
        Round2(ref c, d, a, b, this.block[8], 9); /* 19 */
        Round2(ref b, c, d, a, this.block[12], 13); /* 20 */
        Round2(ref a, b, c, d, this.block[1], 3); /* 21 */
        Round2(ref d, a, b, c, this.block[5], 5); /* 22 */
        Round2(ref c, d, a, b, this.block[9], 9); /* 23 */
        Round2(ref b, c, d, a, this.block[13], 13); /* 24 */
        Round2(ref a, b, c, d, this.block[2], 3); /* 25 */
        Round2(ref d, a, b, c, this.block[6], 5); /* 26 */
        Round2(ref c, d, a, b, this.block[10], 9); /* 27 */
        Round2(ref b, c, d, a, this.block[14], 13); /* 28 */
        Round2(ref a, b, c, d, this.block[3], 3); /* 29 */
        Round2(ref d, a, b, c, this.block[7], 5); /* 30 */
        Round2(ref c, d, a, b, this.block[11], 9); /* 31 */
        Round2(ref b, c, d, a, this.block[15], 13); /* 32 */

        /* Round 3 */
        Round3(ref a, b, c, d, this.block[0], 3); /* 33 */
        Round3(ref d, a, b, c, this.block[8], 9); /* 34 */
        Round3(ref c, d, a, b, this.block[4], 11); /* 35 */
        Round3(ref b, c, d, a, this.block[12], 15); /* 36 */
        Round3(ref a, b, c, d, this.block[2], 3); /* 37 */
        Round3(ref d, a, b, c, this.block[10], 9); /* 38 */
        Round3(ref c, d, a, b, this.block[6], 11); /* 39 */
        Round3(ref b, c, d, a, this.block[14], 15); /* 40 */
        Round3(ref a, b, c, d, this.block[1], 3); /* 41 */
        Round3(ref d, a, b, c, this.block[9], 9); /* 42 */
        Round3(ref c, d, a, b, this.block[5], 11); /* 43 */
        Round3(ref b, c, d, a, this.block[13], 15); /* 44 */
        Round3(ref a, b, c, d, this.block[3], 3); /* 45 */
        Round3(ref d, a, b, c, this.block[11], 9); /* 46 */
        Round3(ref c, d, a, b, this.block[7], 11); /* 47 */
        Round3(ref b, c, d, a, this.block[15], 15); /* 48 */

        state[0] += a;
        state[1] += b;
        state[2] += c;
        state[3] += d;
    }

    #endregion
}
