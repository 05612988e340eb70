/// <summary>
/// Computes a 128-bit digest in the MD4 structure. Update buffers input into 64-byte blocks and
/// runs Transform on each full block. Finish appends padding and the bit length, writes the four
/// state words out little-endian and then resets. The fields state, count, buffer and block are
/// shared by every call, so calls on one instance must not interleave. ComputeHash always pairs
/// Update with Finish, so each call starts from a fresh state.
/// </summary>
internal sealed class DigestCalculator
{
    private uint[] state;
    private byte[] buffer;
    /// <summary>
    /// Total input length in bits, held as two 32-bit words with the low word first.
    /// </summary>
    private uint[] count;
    private uint[] block;
    /// <summary>
    /// Finish returns this same array every time, so a later call overwrites an earlier result
    /// unless the caller copies it.
    /// </summary>
    private byte[] digest;
    public DigestCalculator()
    {
        state = new uint[4];
        count = new uint[2];
        buffer = new byte[64];
        digest = new byte[16];
        block = new uint[16];
        // Reset must run before first use so that state holds its starting words and both counters
        // are zero.
        Reset();
    }
    public byte[] ComputeHash(byte[] a)
    {
        return ComputeHash(a, 0, a.Length);
    }
    public byte[] ComputeHash(byte[] a, int b, int c)
    {
        Update(a, b, c);
        return Finish();
    }
    private void Reset()
    {
        count[0] = 0;
        count[1] = 0;
        state[0] = 1732584193;
        state[1] = 4023233417;
        state[2] = 2562383102;
        state[3] = 271733878;
        System.Array.Clear(buffer, 0, 64);
        System.Array.Clear(block, 0, 16);
    }
    internal void Update(byte[] a, int b, int c)
    {
        // Number of bytes already waiting in buffer: the bit count divided by 8, modulo 64.
        int d = ((int)(count[0] >> 3)) & 63;
        count[0] += (uint)(c << 3);
        // An unsigned wrap of the low word signals a carry into the high word; the high word also
        // receives the bits of c << 3 that fall off the top, which is c >> 29.
        if (count[0] < (c << 3))
        {
            count[1]++;
        }
        count[1] += (uint)(c >> 29);
        int e = 64 - d;
        int f = 0;
        // Example: with 10 bytes buffered and c = 100, the first 54 bytes fill the buffer and are
        // transformed; the loop test 54 + 63 < 100 fails, so the remaining 46 bytes are kept for
        // later.
        if (c >= e)
        {
            System.Array.Copy(a, b, buffer, d, e);
            Transform(state, buffer, 0);
            f = e;
            while (f + 63 < c)
            {
                Transform(state, a, b + f);
                f += 64;
            }
            d = 0;
        }
        // When the input did not fill the buffer, f stays 0 and the bytes are appended at offset
        // d.
        System.Array.Copy(a, b + f, buffer, d, c - f);
    }
    internal byte[] Finish()
    {
        byte[] a = new byte[8];
        // The length is encoded before the padding goes in, because Update also counts padding
        // bytes.
        Encode(a, count);
        uint b = (count[0] >> 3) & 63;
        // The padding brings the buffered length to 56 mod 64, so the 8-byte length completes a
        // block. It is always 1 to 64 bytes: 10 buffered bytes give 46, and 60 buffered bytes give
        // 60.
        int c = (int)((b < 56) ? (56 - b) : (120 - b));
        Update(CreatePadding(c), 0, c);
        Update(a, 0, 8);
        Encode(digest, state);
        Reset();
        return digest;
    }
    private static byte[] CreatePadding(int a)
    {
        if (a > 0)
        {
            byte[] e = new byte[a];
            // The first padding byte is 128 and every other byte is 0.
            e[0] = 128;
            return e;
        }
        return null;
    }
    private static uint F(uint a, uint b, uint c)
    {
        return (a & b) | ((~a) & c);
    }
    private static uint G(uint a, uint b, uint c)
    {
        return (a & b) | (a & c) | (b & c);
    }
    private static uint H(uint a, uint b, uint c)
    {
        return a ^ b ^ c;
    }
    private static uint RotateLeft(uint a, byte b)
    {
        // Every shift used here is between 3 and 19, so neither half of the expression shifts by 0
        // or 32.
        return (a << b) | (a >> (32 - b));
    }
    private static void Round1(ref uint a, uint b, uint c, uint d, uint e, byte f)
    {
        a = a + (F(b, c, d) + e);
        a = RotateLeft(a, f);
    }
    private static void Round2(ref uint a, uint b, uint c, uint d, uint e, byte f)
    {
        // Round2 and Round3 each add a fixed constant to the step; Round1 adds none.
        a = a + (G(b, c, d) + e + 1518500249u);
        a = RotateLeft(a, f);
    }
    private static void Round3(ref uint a, uint b, uint c, uint d, uint e, byte f)
    {
        a = a + (H(b, c, d) + e + 1859775393u);
        a = RotateLeft(a, f);
    }
    private static void Encode(byte[] a, uint[] b)
    {
        int c = 0;
        int d = 0;
        // Each word is written as four bytes, lowest byte first; the output length sets how many
        // words are read, so it must be four times the number of words used.
        while (d < a.Length)
        {
            a[d] = (byte)b[c];
            a[d + 1] = (byte)(b[c] >> 8);
            a[d + 2] = (byte)(b[c] >> 16);
            a[d + 3] = (byte)(b[c] >> 24);
            c++;
            d += 4;
        }
    }
    private static void Decode(uint[] a, byte[] b, int c)
    {
        int d = 0;
        int e = c;
        // Reads 16 little-endian words, which is 64 bytes, starting at offset c.
        while (d < a.Length)
        {
            a[d] = (uint)(b[e] | (((uint)(b[e + 1])) << 8) | (((uint)(b[e + 2])) << 16) | (((uint)(b[e + 3])) << 24));
            d++;
            e += 4;
        }
    }
    private void Transform(uint[] a, byte[] b, int c)
    {
        // Works on copies of the four state words and adds them back at the end, so the running
        // value carries over from block to block.
        uint d = a[0];
        uint e = a[1];
        uint f = a[2];
        uint g = a[3];
        Decode(block, b, c);
        // Every round visits all 16 words: round 1 in order, round 2 by columns (0, 4, 8, 12, 1,
        // …), and round 3 in the order 0, 8, 4, 12, 2, 10, and so on.
        Round1(ref d, e, f, g, block[0], 3);
        Round1(ref g, d, e, f, block[1], 7);
        Round1(ref f, g, d, e, block[2], 11);
        Round1(ref e, f, g, d, block[3], 19);
        Round1(ref d, e, f, g, block[4], 3);
        Round1(ref g, d, e, f, block[5], 7);
        Round1(ref f, g, d, e, block[6], 11);
        Round1(ref e, f, g, d, block[7], 19);
        Round1(ref d, e, f, g, block[8], 3);
        Round1(ref g, d, e, f, block[9], 7);
        Round1(ref f, g, d, e, block[10], 11);
        Round1(ref e, f, g, d, block[11], 19);
        Round1(ref d, e, f, g, block[12], 3);
        Round1(ref g, d, e, f, block[13], 7);
        Round1(ref f, g, d, e, block[14], 11);
        Round1(ref e, f, g, d, block[15], 19);
        Round2(ref d, e, f, g, block[0], 3);
        Round2(ref g, d, e, f, block[4], 5);
        Round2(ref f, g, d, e, block[8], 9);
        Round2(ref e, f, g, d, block[12], 13);
        Round2(ref d, e, f, g, block[1], 3);
        Round2(ref g, d, e, f, block[5], 5);
        Round2(ref f, g, d, e, block[9], 9);
        Round2(ref e, f, g, d, block[13], 13);
        Round2(ref d, e, f, g, block[2], 3);
        Round2(ref g, d, e, f, block[6], 5);
        Round2(ref f, g, d, e, block[10], 9);
        Round2(ref e, f, g, d, block[14], 13);
        Round2(ref d, e, f, g, block[3], 3);
        Round2(ref g, d, e, f, block[7], 5);
        Round2(ref f, g, d, e, block[11], 9);
        Round2(ref e, f, g, d, block[15], 13);
        Round3(ref d, e, f, g, block[0], 3);
        Round3(ref g, d, e, f, block[8], 9);
        Round3(ref f, g, d, e, block[4], 11);
        Round3(ref e, f, g, d, block[12], 15);
        Round3(ref d, e, f, g, block[2], 3);
        Round3(ref g, d, e, f, block[10], 9);
        Round3(ref f, g, d, e, block[6], 11);
        Round3(ref e, f, g, d, block[14], 15);
        Round3(ref d, e, f, g, block[1], 3);
        Round3(ref g, d, e, f, block[9], 9);
        Round3(ref f, g, d, e, block[5], 11);
        Round3(ref e, f, g, d, block[13], 15);
        Round3(ref d, e, f, g, block[3], 3);
        Round3(ref g, d, e, f, block[11], 9);
        Round3(ref f, g, d, e, block[7], 11);
        Round3(ref e, f, g, d, block[15], 15);
        a[0] += d;
        a[1] += e;
        a[2] += f;
        a[3] += g;
    }
}
