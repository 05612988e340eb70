/*
 * Computes a 128-bit digest over a stream of 32-bit words, using four chaining words and a 16-word
 * block buffer. ProcessBlock takes one word at a time from the input through ByteConverter2.bujo
 * and compresses the block each time 16 words have been gathered. ProcessLength pads the final
 * block and places a 64-bit bit count in its last two words. ReadBytes calls the base Pad, writes
 * the four chaining words as 16 bytes and calls Flush, so the instance can take a new message.
 * Snapshot and Restore copy the whole state, base state included, so a digest in progress can be
 * forked or rewound.
 */
using System;

internal sealed class CipherFour : BlockHashBase2
{
    /// <summary>
    /// stateA to stateD are the chaining words. Flush sets them to fixed starting values, each
    /// ProcessFinal adds its result into them, and ReadBytes emits them in order A, B, C, D.
    /// </summary>
    private uint stateA;

    private uint stateB;

    private uint stateC;

    private uint stateD;

    /// <summary>
    /// Holds the message block being filled, one 32-bit word per slot. The slots are read by fixed
    /// index in ProcessFinal, so the array must stay 16 long.
    /// </summary>
    private uint[] block = new uint[16];

    /// <summary>
    /// The number of words stored in block so far, from 0 to 15 between calls. ProcessFinal resets
    /// it to 0 whenever it reaches 16.
    /// </summary>
    private int blockOffset;

    /// <summary>
    /// Flush loads the starting chaining values, so a fresh instance is ready to hash.
    /// </summary>
    public CipherFour()
    {
        Flush();
    }

    /// <summary>
    /// Copy constructor used by Snapshot. The base constructor copies the base part first, then
    /// CopyFrom copies this class's fields.
    /// </summary>
    public CipherFour(CipherFour other)
        : base(other)
    {
        this.CopyFrom(other);
    }

    /// <summary>
    /// Shared by the copy constructor and Restore. It copies the base fields through CopyStateFrom,
    /// then the chaining words, all 16 block words and the fill position.
    /// </summary>
    private void CopyFrom(CipherFour other)
    {
        CopyStateFrom(other);
        stateA = other.stateA;
        stateB = other.stateB;
        stateC = other.stateC;
        stateD = other.stateD;
        // Copies the contents into this instance's own array, so the copy and the source can go on
        // hashing separately without affecting each other.
        Array.Copy(other.block, 0, block, 0, other.block.Length);
        blockOffset = other.blockOffset;
    }

    public override string ReadText()
    {
        return StringTable.xjd(-301380335);
    }

    /// <summary>
    /// Returns 16, the same number of bytes that ReadBytes writes.
    /// </summary>
    public override int Position()
    {
        return 16;
    }

    /// <summary>
    /// Stores one word converted by bujo from input at offset. When this is the 16th word, it
    /// compresses the block at once, which also resets blockOffset.
    /// </summary>
    internal override void ProcessBlock(byte[] input, int offset)
    {
        block[blockOffset] = ByteConverter2.bujo(input, offset);
        if (++blockOffset == 16)
        {
            ProcessFinal();
        }
    }

    /// <summary>
    /// Prepares the last block. If fewer than two free words remain, the current block is finished
    /// with zeros and compressed first. Example: with blockOffset 15, block[15] becomes 0 and the
    /// block is compressed; words 0 to 13 of the new block are then zeroed. The low half of
    /// bitLength goes into word 14 and the high half into word 15.
    /// </summary>
    internal override void ProcessLength(long bitLength)
    {
        // A value of 15 is the only one possible here, because ProcessBlock never leaves
        // blockOffset at 16.
        if (blockOffset > 14)
        {
            if (blockOffset == 15)
            {
                block[15] = 0u;
            }

            ProcessFinal();
        }

        // Zeros every word from the current fill position up to word 13, so no data from an
        // earlier block stays in the length block.
        for (var i = blockOffset; i < 14; i++)
        {
            block[i] = 0u;
        }

        // The unsigned shift `>>>` moves the high 32 bits of the count down without sign
        // extension, so a count above 2^32 bits keeps its high word.
        block[14] = (uint)bitLength;
        block[15] = (uint)(bitLength >>> 32);
    }

    /// <summary>
    /// Produces the final digest. Pad finishes the message before the chaining words are read, and
    /// the state is reset afterwards. It returns 16, the number of bytes written at offset to
    /// offset + 15.
    /// </summary>
    public override int ReadBytes(byte[] output, int offset)
    {
        Pad();
        ByteConverter2.bujk(stateA, output, offset);
        ByteConverter2.bujk(stateB, output, offset + 4);
        ByteConverter2.bujk(stateC, output, offset + 8);
        ByteConverter2.bujk(stateD, output, offset + 12);
        // Resets all state after output. A second ReadBytes without new input gives the digest of
        // an empty message, not the same bytes again.
        Flush();
        return 16;
    }

    /// <summary>
    /// Restores the starting state: the base state, the four fixed starting words, an empty fill
    /// position and a zeroed block.
    /// </summary>
    public override void Flush()
    {
        base.Flush();
        stateA = 1732584193u;
        stateB = 4023233417u;
        stateC = 2562383102u;
        stateD = 271733878u;
        blockOffset = 0;
        for (var i = 0; i != block.Length; i++)
        {
            block[i] = 0u;
        }
    }

    /// <summary>
    /// Selects bits: where x is 1 the bit comes from y, where x is 0 it comes from z.
    /// </summary>
    private static uint F(uint x, uint y, uint z)
    {
        return (x & y) | (~x & z);
    }

    /// <summary>
    /// Selects bits: where z is 1 the bit comes from x, otherwise from y.
    /// </summary>
    private static uint G(uint x, uint y, uint z)
    {
        return (x & z) | (y & ~z);
    }

    /// <summary>
    /// Bitwise parity of the three words.
    /// </summary>
    private static uint H(uint x, uint y, uint z)
    {
        return x ^ y ^ z;
    }

    /// <summary>
    /// Mixes the bits as y XOR (x OR NOT z). It is used only in the last 16 steps.
    /// </summary>
    private static uint I(uint x, uint y, uint z)
    {
        return y ^ (x | ~z);
    }

    /// <summary>
    /// Compresses the 16 buffered words into the chaining words. The work runs as 64 steps in four
    /// rounds of 16, one round for each of F, G, H and I. Each step adds a function value, a block
    /// word and a constant, rotates the sum left and adds the next register. The steps rely on uint
    /// addition wrapping modulo 2^32.
    /// </summary>
    internal override void ProcessFinal()
    {
        var a = stateA;
        var b = stateB;
        var c = stateC;
        var d = stateD;
        // Round 1 reads the words in order 0 to 15, with rotations 7, 12, 17 and 22 repeating. The
        // registers rotate roles each step as a, d, c, b.
        a = BitOperations.RotateLeft(a + F(b, c, d) + block[0] + 3614090360u, 7) + b;
        d = BitOperations.RotateLeft(d + F(a, b, c) + block[1] + 3905402710u, 12) + a;
        c = BitOperations.RotateLeft(c + F(d, a, b) + block[2] + 606105819, 17) + d;
        b = BitOperations.RotateLeft(b + F(c, d, a) + block[3] + 3250441966u, 22) + c;
        a = BitOperations.RotateLeft(a + F(b, c, d) + block[4] + 4118548399u, 7) + b;
        d = BitOperations.RotateLeft(d + F(a, b, c) + block[5] + 1200080426u, 12) + a;
        c = BitOperations.RotateLeft(c + F(d, a, b) + block[6] + 2821735955u, 17) + d;
        b = BitOperations.RotateLeft(b + F(c, d, a) + block[7] + 4249261313u, 22) + c;
        a = BitOperations.RotateLeft(a + F(b, c, d) + block[8] + 1770035416, 7) + b;
        d = BitOperations.RotateLeft(d + F(a, b, c) + block[9] + 2336552879u, 12) + a;
        c = BitOperations.RotateLeft(c + F(d, a, b) + block[10] + 4294925233u, 17) + d;
        b = BitOperations.RotateLeft(b + F(c, d, a) + block[11] + 2304563134u, 22) + c;
        a = BitOperations.RotateLeft(a + F(b, c, d) + block[12] + 1804603682, 7) + b;
        d = BitOperations.RotateLeft(d + F(a, b, c) + block[13] + 4254626195u, 12) + a;
        c = BitOperations.RotateLeft(c + F(d, a, b) + block[14] + 2792965006u, 17) + d;
        b = BitOperations.RotateLeft(b + F(c, d, a) + block[15] + 1236535329u, 22) + c;
        // Round 2 reads word (1 + 5k) mod 16 at step k, giving 1, 6, 11, 0, 5 and so on, with
        // rotations 5, 9, 14 and 20.
        a = BitOperations.RotateLeft(a + G(b, c, d) + block[1] + 4129170786u, 5) + b;
        d = BitOperations.RotateLeft(d + G(a, b, c) + block[6] + 3225465664u, 9) + a;
        c = BitOperations.RotateLeft(c + G(d, a, b) + block[11] + 643717713, 14) + d;
        b = BitOperations.RotateLeft(b + G(c, d, a) + block[0] + 3921069994u, 20) + c;
        a = BitOperations.RotateLeft(a + G(b, c, d) + block[5] + 3593408605u, 5) + b;
        d = BitOperations.RotateLeft(d + G(a, b, c) + block[10] + 38016083, 9) + a;
        c = BitOperations.RotateLeft(c + G(d, a, b) + block[15] + 3634488961u, 14) + d;
        b = BitOperations.RotateLeft(b + G(c, d, a) + block[4] + 3889429448u, 20) + c;
        a = BitOperations.RotateLeft(a + G(b, c, d) + block[9] + 568446438, 5) + b;
        d = BitOperations.RotateLeft(d + G(a, b, c) + block[14] + 3275163606u, 9) + a;
        c = BitOperations.RotateLeft(c + G(d, a, b) + block[3] + 4107603335u, 14) + d;
        b = BitOperations.RotateLeft(b + G(c, d, a) + block[8] + 1163531501, 20) + c;
        a = BitOperations.RotateLeft(a + G(b, c, d) + block[13] + 2850285829u, 5) + b;
        d = BitOperations.RotateLeft(d + G(a, b, c) + block[2] + 4243563512u, 9) + a;
        c = BitOperations.RotateLeft(c + G(d, a, b) + block[7] + 1735328473, 14) + d;
        b = BitOperations.RotateLeft(b + G(c, d, a) + block[12] + 2368359562u, 20) + c;
        // Round 3 reads word (5 + 3k) mod 16, giving 5, 8, 11, 14, 1 and so on, with rotations 4,
        // 11, 16 and 23.
        a = BitOperations.RotateLeft(a + H(b, c, d) + block[5] + 4294588738u, 4) + b;
        d = BitOperations.RotateLeft(d + H(a, b, c) + block[8] + 2272392833u, 11) + a;
        c = BitOperations.RotateLeft(c + H(d, a, b) + block[11] + 1839030562, 16) + d;
        b = BitOperations.RotateLeft(b + H(c, d, a) + block[14] + 4259657740u, 23) + c;
        a = BitOperations.RotateLeft(a + H(b, c, d) + block[1] + 2763975236u, 4) + b;
        d = BitOperations.RotateLeft(d + H(a, b, c) + block[4] + 1272893353u, 11) + a;
        c = BitOperations.RotateLeft(c + H(d, a, b) + block[7] + 4139469664u, 16) + d;
        b = BitOperations.RotateLeft(b + H(c, d, a) + block[10] + 3200236656u, 23) + c;
        a = BitOperations.RotateLeft(a + H(b, c, d) + block[13] + 681279174, 4) + b;
        d = BitOperations.RotateLeft(d + H(a, b, c) + block[0] + 3936430074u, 11) + a;
        c = BitOperations.RotateLeft(c + H(d, a, b) + block[3] + 3572445317u, 16) + d;
        b = BitOperations.RotateLeft(b + H(c, d, a) + block[6] + 76029189, 23) + c;
        a = BitOperations.RotateLeft(a + H(b, c, d) + block[9] + 3654602809u, 4) + b;
        d = BitOperations.RotateLeft(d + H(a, b, c) + block[12] + 3873151461u, 11) + a;
        c = BitOperations.RotateLeft(c + H(d, a, b) + block[15] + 530742520, 16) + d;
        b = BitOperations.RotateLeft(b + H(c, d, a) + block[2] + 3299628645u, 23) + c;
        // Round 4 reads word 7k mod 16, giving 0, 7, 14, 5, 12 and so on, with rotations 6, 10, 15
        // and 21.
        a = BitOperations.RotateLeft(a + I(b, c, d) + block[0] + 4096336452u, 6) + b;
        d = BitOperations.RotateLeft(d + I(a, b, c) + block[7] + 1126891415, 10) + a;
        c = BitOperations.RotateLeft(c + I(d, a, b) + block[14] + 2878612391u, 15) + d;
        b = BitOperations.RotateLeft(b + I(c, d, a) + block[5] + 4237533241u, 21) + c;
        a = BitOperations.RotateLeft(a + I(b, c, d) + block[12] + 1700485571, 6) + b;
        d = BitOperations.RotateLeft(d + I(a, b, c) + block[3] + 2399980690u, 10) + a;
        c = BitOperations.RotateLeft(c + I(d, a, b) + block[10] + 4293915773u, 15) + d;
        b = BitOperations.RotateLeft(b + I(c, d, a) + block[1] + 2240044497u, 21) + c;
        a = BitOperations.RotateLeft(a + I(b, c, d) + block[8] + 1873313359, 6) + b;
        d = BitOperations.RotateLeft(d + I(a, b, c) + block[15] + 4264355552u, 10) + a;
        c = BitOperations.RotateLeft(c + I(d, a, b) + block[6] + 2734768916u, 15) + d;
        b = BitOperations.RotateLeft(b + I(c, d, a) + block[13] + 1309151649, 21) + c;
        a = BitOperations.RotateLeft(a + I(b, c, d) + block[4] + 4149444226u, 6) + b;
        d = BitOperations.RotateLeft(d + I(a, b, c) + block[11] + 3174756917u, 10) + a;
        c = BitOperations.RotateLeft(c + I(d, a, b) + block[2] + 718787259, 15) + d;
        b = BitOperations.RotateLeft(b + I(c, d, a) + block[9] + 3951481745u, 21) + c;
        // Adds the result into the chaining words instead of replacing them, so each block builds
        // on the state left by all earlier blocks.
        stateA += a;
        stateB += b;
        stateC += c;
        stateD += d;
        // Marks the block as empty so that ProcessBlock starts filling it again from word 0.
        blockOffset = 0;
    }

    public override CounterModeCipher Snapshot()
    {
        return new CipherFour(this);
    }

    /// <summary>
    /// The cast throws InvalidCastException if the state came from a different subclass. Only
    /// snapshots made by this class can be restored.
    /// </summary>
    public override void Restore(CounterModeCipher state)
    {
        var other = (CipherFour)state;
        this.CopyFrom(other);
    }
}
