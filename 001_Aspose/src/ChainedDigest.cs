/*
 * Computes a 32-byte digest from a stream of 32-bit words with a two-line compression, in which
 * eight chaining values are split into a left set and a right set of four. Words enter through
 * ProcessBlock, which runs the compression in ProcessFinal each time sixteen words have been
 * collected. ProcessLength places the bit count in word slots 14 and 15. ReadBytes calls Pad,
 * writes the eight chaining values as 32 bytes and resets the instance through Flush. Snapshot and
 * Restore copy the complete state, so a partial hash can be saved and resumed later.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class ChainedDigest : BlockHashBase2
{
    /// <summary>
    /// Chaining values. h0 to h3 seed the left line of ProcessFinal and h4 to h7 seed the right
    /// line, and each line's result is added back only to its own four.
    /// </summary>
    private int h0;
    private int h1;
    private int h2;
    private int h3;
    private int h4;
    private int h5;
    private int h6;
    private int h7;
    /// <summary>
    /// Sixteen-word buffer for the block being collected. wordOffset is the next free slot and runs
    /// from 0 to 16; reaching 16 triggers compression, which empties the buffer again.
    /// </summary>
    private int[] words = new int[16];
    private int wordOffset;
    /// <summary>
    /// Starts from the fixed initial chaining values and an empty buffer by calling Flush.
    /// </summary>
    public ChainedDigest()
    {
        this.Flush();
    }
    /// <summary>
    /// Clone constructor used by Snapshot. The base constructor receives the source first, then
    /// CopyIn copies the base state again along with this class's own fields.
    /// </summary>
    public ChainedDigest(ChainedDigest source) : base((BlockHashBase2)source)
    {
        this.CopyIn(source);
    }
    [SpecialName]
    public override string ReadText()
    {
        return StringTable.xjd(-301764739);
    }
    /// <summary>
    /// Digest size in bytes: eight 32-bit chaining values, matching the count that ReadBytes writes
    /// and returns.
    /// </summary>
    public override int Position()
    {
        return 32;
    }
    /// <summary>
    /// Copies every piece of state from source. The words array is copied element by element into
    /// this instance's own array rather than shared, so later updates to either digest do not
    /// affect the other.
    /// </summary>
    private void CopyIn(ChainedDigest source)
    {
        this.CopyStateFrom((BlockHashBase2)source);
        this.h0 = source.h0;
        this.h1 = source.h1;
        this.h2 = source.h2;
        this.h3 = source.h3;
        this.h4 = source.h4;
        this.h5 = source.h5;
        this.h6 = source.h6;
        this.h7 = source.h7;
        Array.Copy(source.words, 0, this.words, 0, source.words.Length);
        this.wordOffset = source.wordOffset;
    }
    /// <summary>
    /// Stores one word, converted by ByteConverter2.bujo from input at offset, and advances
    /// wordOffset. On the sixteenth word the block is compressed, which also zeroes the buffer and
    /// sets wordOffset back to 0.
    /// </summary>
    internal override void ProcessBlock(byte[] input, int offset)
    {
        this.words[this.wordOffset++] = (int)ByteConverter2.bujo(input, offset);
        if (this.wordOffset == 16)
        {
            this.ProcessFinal();
        }
    }
    internal override void ProcessLength(long bitLength)
    {
        // The length needs slots 14 and 15. With 15 words already buffered, slot 14 is taken, so
        // that block is compressed first and the length lands in a fresh, zeroed buffer. At
        // wordOffset 14 or below, the length fits into the current block.
        if (this.wordOffset > 14)
        {
            this.ProcessFinal();
        }
        // The low 32 bits go into slot 14 and the high 32 bits into slot 15, so a bitLength of
        // 0x100000008 stores 8 and 1. The cast to ulong makes the shift logical, so the high word
        // never takes on sign bits.
        this.words[14] = (int)(bitLength & 4294967295L);
        this.words[15] = (int)((ulong)bitLength >> 32);
    }
    public override int ReadBytes(byte[] output, int offset)
    {
        // Pad runs before any chaining value is read out. The eight values are then stored at
        // four-byte steps from offset through offset + 28, so output needs 32 bytes starting at
        // offset.
        this.Pad();
        ByteConverter2.bujk((uint)this.h0, output, offset);
        ByteConverter2.bujk((uint)this.h1, output, offset + 4);
        ByteConverter2.bujk((uint)this.h2, output, offset + 8);
        ByteConverter2.bujk((uint)this.h3, output, offset + 12);
        ByteConverter2.bujk((uint)this.h4, output, offset + 16);
        ByteConverter2.bujk((uint)this.h5, output, offset + 20);
        ByteConverter2.bujk((uint)this.h6, output, offset + 24);
        ByteConverter2.bujk((uint)this.h7, output, offset + 28);
        // Resets to the initial state after writing, so the same instance can begin a new digest
        // without a separate reset call.
        this.Flush();
        return 32;
    }
    /// <summary>
    /// Resets the base state, loads the eight fixed starting values and zeroes the buffer. h4 to h7
    /// start from values different from h0 to h3, so the two lines do not begin identical.
    /// </summary>
    public override void Flush()
    {
        base.Flush();
        this.h0 = 1732584193;
        this.h1 = -271733879;
        this.h2 = -1732584194;
        this.h3 = 271733878;
        this.h4 = 1985229328;
        this.h5 = -19088744;
        this.h6 = -1985229329;
        this.h7 = 19088743;
        this.wordOffset = 0;
        for (int i = 0; i != this.words.Length; i++)
        {
            this.words[i] = 0;
        }
    }
    /// <summary>
    /// Rotates the 32 bits left by shift. The cast to uint makes the right shift logical, so sign
    /// bits are not pulled in. For example, 0x80000001 rotated by 1 gives 0x00000003. Callers pass
    /// shifts from 5 to 15.
    /// </summary>
    private int RotateLeft(int value, int shift)
    {
        return (value << shift) | (int)((uint)value >> (32 - shift));
    }
    /// <summary>
    /// Bitwise XOR of all three inputs.
    /// </summary>
    private int F1(int x, int y, int z)
    {
        return (x ^ y) ^ z;
    }
    /// <summary>
    /// Bitwise choice: each bit comes from y where x has a 1, and from z where x has a 0.
    /// </summary>
    private int F2(int x, int y, int z)
    {
        return (x & y) | (~x & z);
    }
    /// <summary>
    /// ORs x with the complement of y, then XORs the result with z.
    /// </summary>
    private int F3(int x, int y, int z)
    {
        return (x | ~y) ^ z;
    }
    /// <summary>
    /// Bitwise choice steered by z: each bit comes from x where z has a 1, and from y where z has a
    /// 0.
    /// </summary>
    private int F4(int x, int y, int z)
    {
        return (x & z) | (y & ~z);
    }
    /// <summary>
    /// One left-line step: adds the boolean mix of the other three registers and one message word
    /// to target, then rotates. Round1 adds no constant, while Round2 to Round4 each add a fixed
    /// one. The additions wrap at 32 bits in C#'s default unchecked context.
    /// </summary>
    private int Round1(int target, int x, int y, int z, int word, int shift)
    {
        return this.RotateLeft(target + this.F1(x, y, z) + word, shift);
    }
    private int Round2(int target, int x, int y, int z, int word, int shift)
    {
        return this.RotateLeft(target + this.F2(x, y, z) + word + 1518500249, shift);
    }
    private int Round3(int target, int x, int y, int z, int word, int shift)
    {
        return this.RotateLeft(target + this.F3(x, y, z) + word + 1859775393, shift);
    }
    private int Round4(int target, int x, int y, int z, int word, int shift)
    {
        return this.RotateLeft(target + this.F4(x, y, z) + word + -1894007588, shift);
    }
    /// <summary>
    /// The right-line steps use the same four functions in reverse order: ParallelRound1 uses F4
    /// and ParallelRound4 uses F1. Each step adds its own constant, except ParallelRound4, which
    /// adds none.
    /// </summary>
    private int ParallelRound4(int target, int x, int y, int z, int word, int shift)
    {
        return this.RotateLeft(target + this.F1(x, y, z) + word, shift);
    }
    private int ParallelRound3(int target, int x, int y, int z, int word, int shift)
    {
        return this.RotateLeft(target + this.F2(x, y, z) + word + 1836072691, shift);
    }
    private int ParallelRound2(int target, int x, int y, int z, int word, int shift)
    {
        return this.RotateLeft(target + this.F3(x, y, z) + word + 1548603684, shift);
    }
    private int ParallelRound1(int target, int x, int y, int z, int word, int shift)
    {
        return this.RotateLeft(target + this.F4(x, y, z) + word + 1352829926, shift);
    }
    /// <summary>
    /// Compresses the sixteen buffered words into the chaining values. Each line runs four rounds
    /// of sixteen steps and visits every word once per round, each line in its own word order and
    /// with its own shifts. The target of each step cycles A, D, C, B while the other three
    /// registers rotate through the argument slots, so the step order cannot be rearranged.
    /// </summary>
    internal override void ProcessFinal()
    {
        int leftA = this.h0;
        int leftB = this.h1;
        int leftC = this.h2;
        int leftD = this.h3;
        int rightA = this.h4;
        int rightB = this.h5;
        int rightC = this.h6;
        int rightD = this.h7;
        // Left line, round 1: words in natural order 0 to 15.
        leftA = this.Round1(leftA, leftB, leftC, leftD, this.words[0], 11);
        leftD = this.Round1(leftD, leftA, leftB, leftC, this.words[1], 14);
        leftC = this.Round1(leftC, leftD, leftA, leftB, this.words[2], 15);
        leftB = this.Round1(leftB, leftC, leftD, leftA, this.words[3], 12);
        leftA = this.Round1(leftA, leftB, leftC, leftD, this.words[4], 5);
        leftD = this.Round1(leftD, leftA, leftB, leftC, this.words[5], 8);
        leftC = this.Round1(leftC, leftD, leftA, leftB, this.words[6], 7);
        leftB = this.Round1(leftB, leftC, leftD, leftA, this.words[7], 9);
        leftA = this.Round1(leftA, leftB, leftC, leftD, this.words[8], 11);
        leftD = this.Round1(leftD, leftA, leftB, leftC, this.words[9], 13);
        leftC = this.Round1(leftC, leftD, leftA, leftB, this.words[10], 14);
        leftB = this.Round1(leftB, leftC, leftD, leftA, this.words[11], 15);
        leftA = this.Round1(leftA, leftB, leftC, leftD, this.words[12], 6);
        leftD = this.Round1(leftD, leftA, leftB, leftC, this.words[13], 7);
        leftC = this.Round1(leftC, leftD, leftA, leftB, this.words[14], 9);
        leftB = this.Round1(leftB, leftC, leftD, leftA, this.words[15], 8);
        // Right line, round 1: the same sixteen words in a different order (5, 14, 7, 0, ...),
        // starting from h4 to h7.
        rightA = this.ParallelRound1(rightA, rightB, rightC, rightD, this.words[5], 8);
        rightD = this.ParallelRound1(rightD, rightA, rightB, rightC, this.words[14], 9);
        rightC = this.ParallelRound1(rightC, rightD, rightA, rightB, this.words[7], 9);
        rightB = this.ParallelRound1(rightB, rightC, rightD, rightA, this.words[0], 11);
        rightA = this.ParallelRound1(rightA, rightB, rightC, rightD, this.words[9], 13);
        rightD = this.ParallelRound1(rightD, rightA, rightB, rightC, this.words[2], 15);
        rightC = this.ParallelRound1(rightC, rightD, rightA, rightB, this.words[11], 15);
        rightB = this.ParallelRound1(rightB, rightC, rightD, rightA, this.words[4], 5);
        rightA = this.ParallelRound1(rightA, rightB, rightC, rightD, this.words[13], 7);
        rightD = this.ParallelRound1(rightD, rightA, rightB, rightC, this.words[6], 7);
        rightC = this.ParallelRound1(rightC, rightD, rightA, rightB, this.words[15], 8);
        rightB = this.ParallelRound1(rightB, rightC, rightD, rightA, this.words[8], 11);
        rightA = this.ParallelRound1(rightA, rightB, rightC, rightD, this.words[1], 14);
        rightD = this.ParallelRound1(rightD, rightA, rightB, rightC, this.words[10], 14);
        rightC = this.ParallelRound1(rightC, rightD, rightA, rightB, this.words[3], 12);
        rightB = this.ParallelRound1(rightB, rightC, rightD, rightA, this.words[12], 6);
        // After round 1 the A registers are exchanged between the lines. B, C and D follow after
        // rounds 2, 3 and 4, so each line's later rounds depend on the other line's results.
        int temp = leftA;
        leftA = rightA;
        rightA = temp;
        leftA = this.Round2(leftA, leftB, leftC, leftD, this.words[7], 7);
        leftD = this.Round2(leftD, leftA, leftB, leftC, this.words[4], 6);
        leftC = this.Round2(leftC, leftD, leftA, leftB, this.words[13], 8);
        leftB = this.Round2(leftB, leftC, leftD, leftA, this.words[1], 13);
        leftA = this.Round2(leftA, leftB, leftC, leftD, this.words[10], 11);
        leftD = this.Round2(leftD, leftA, leftB, leftC, this.words[6], 9);
        leftC = this.Round2(leftC, leftD, leftA, leftB, this.words[15], 7);
        leftB = this.Round2(leftB, leftC, leftD, leftA, this.words[3], 15);
        leftA = this.Round2(leftA, leftB, leftC, leftD, this.words[12], 7);
        leftD = this.Round2(leftD, leftA, leftB, leftC, this.words[0], 12);
        leftC = this.Round2(leftC, leftD, leftA, leftB, this.words[9], 15);
        leftB = this.Round2(leftB, leftC, leftD, leftA, this.words[5], 9);
        leftA = this.Round2(leftA, leftB, leftC, leftD, this.words[2], 11);
        leftD = this.Round2(leftD, leftA, leftB, leftC, this.words[14], 7);
        leftC = this.Round2(leftC, leftD, leftA, leftB, this.words[11], 13);
        leftB = this.Round2(leftB, leftC, leftD, leftA, this.words[8], 12);
        rightA = this.ParallelRound2(rightA, rightB, rightC, rightD, this.words[6], 9);
        rightD = this.ParallelRound2(rightD, rightA, rightB, rightC, this.words[11], 13);
        rightC = this.ParallelRound2(rightC, rightD, rightA, rightB, this.words[3], 15);
        rightB = this.ParallelRound2(rightB, rightC, rightD, rightA, this.words[7], 7);
        rightA = this.ParallelRound2(rightA, rightB, rightC, rightD, this.words[0], 12);
        rightD = this.ParallelRound2(rightD, rightA, rightB, rightC, this.words[13], 8);
        rightC = this.ParallelRound2(rightC, rightD, rightA, rightB, this.words[5], 9);
        rightB = this.ParallelRound2(rightB, rightC, rightD, rightA, this.words[10], 11);
        rightA = this.ParallelRound2(rightA, rightB, rightC, rightD, this.words[14], 7);
        rightD = this.ParallelRound2(rightD, rightA, rightB, rightC, this.words[15], 7);
        rightC = this.ParallelRound2(rightC, rightD, rightA, rightB, this.words[8], 12);
        rightB = this.ParallelRound2(rightB, rightC, rightD, rightA, this.words[12], 7);
        rightA = this.ParallelRound2(rightA, rightB, rightC, rightD, this.words[4], 6);
        rightD = this.ParallelRound2(rightD, rightA, rightB, rightC, this.words[9], 15);
        rightC = this.ParallelRound2(rightC, rightD, rightA, rightB, this.words[1], 13);
        rightB = this.ParallelRound2(rightB, rightC, rightD, rightA, this.words[2], 11);
        // Second exchange, this time of the B registers.
        temp = leftB;
        leftB = rightB;
        rightB = temp;
        leftA = this.Round3(leftA, leftB, leftC, leftD, this.words[3], 11);
        leftD = this.Round3(leftD, leftA, leftB, leftC, this.words[10], 13);
        leftC = this.Round3(leftC, leftD, leftA, leftB, this.words[14], 6);
        leftB = this.Round3(leftB, leftC, leftD, leftA, this.words[4], 7);
        leftA = this.Round3(leftA, leftB, leftC, leftD, this.words[9], 14);
        leftD = this.Round3(leftD, leftA, leftB, leftC, this.words[15], 9);
        leftC = this.Round3(leftC, leftD, leftA, leftB, this.words[8], 13);
        leftB = this.Round3(leftB, leftC, leftD, leftA, this.words[1], 15);
        leftA = this.Round3(leftA, leftB, leftC, leftD, this.words[2], 14);
        leftD = this.Round3(leftD, leftA, leftB, leftC, this.words[7], 8);
        leftC = this.Round3(leftC, leftD, leftA, leftB, this.words[0], 13);
        leftB = this.Round3(leftB, leftC, leftD, leftA, this.words[6], 6);
        leftA = this.Round3(leftA, leftB, leftC, leftD, this.words[13], 5);
        leftD = this.Round3(leftD, leftA, leftB, leftC, this.words[11], 12);
        leftC = this.Round3(leftC, leftD, leftA, leftB, this.words[5], 7);
        leftB = this.Round3(leftB, leftC, leftD, leftA, this.words[12], 5);
        rightA = this.ParallelRound3(rightA, rightB, rightC, rightD, this.words[15], 9);
        rightD = this.ParallelRound3(rightD, rightA, rightB, rightC, this.words[5], 7);
        rightC = this.ParallelRound3(rightC, rightD, rightA, rightB, this.words[1], 15);
        rightB = this.ParallelRound3(rightB, rightC, rightD, rightA, this.words[3], 11);
        rightA = this.ParallelRound3(rightA, rightB, rightC, rightD, this.words[7], 8);
        rightD = this.ParallelRound3(rightD, rightA, rightB, rightC, this.words[14], 6);
        rightC = this.ParallelRound3(rightC, rightD, rightA, rightB, this.words[6], 6);
        rightB = this.ParallelRound3(rightB, rightC, rightD, rightA, this.words[9], 14);
        rightA = this.ParallelRound3(rightA, rightB, rightC, rightD, this.words[11], 12);
        rightD = this.ParallelRound3(rightD, rightA, rightB, rightC, this.words[8], 13);
        rightC = this.ParallelRound3(rightC, rightD, rightA, rightB, this.words[12], 5);
        rightB = this.ParallelRound3(rightB, rightC, rightD, rightA, this.words[2], 14);
        rightA = this.ParallelRound3(rightA, rightB, rightC, rightD, this.words[10], 13);
        rightD = this.ParallelRound3(rightD, rightA, rightB, rightC, this.words[0], 13);
        rightC = this.ParallelRound3(rightC, rightD, rightA, rightB, this.words[4], 7);
        rightB = this.ParallelRound3(rightB, rightC, rightD, rightA, this.words[13], 5);
        // Third exchange, of the C registers.
        temp = leftC;
        leftC = rightC;
        rightC = temp;
        leftA = this.Round4(leftA, leftB, leftC, leftD, this.words[1], 11);
        leftD = this.Round4(leftD, leftA, leftB, leftC, this.words[9], 12);
        leftC = this.Round4(leftC, leftD, leftA, leftB, this.words[11], 14);
        leftB = this.Round4(leftB, leftC, leftD, leftA, this.words[10], 15);
        leftA = this.Round4(leftA, leftB, leftC, leftD, this.words[0], 14);
        leftD = this.Round4(leftD, leftA, leftB, leftC, this.words[8], 15);
        leftC = this.Round4(leftC, leftD, leftA, leftB, this.words[12], 9);
        leftB = this.Round4(leftB, leftC, leftD, leftA, this.words[4], 8);
        leftA = this.Round4(leftA, leftB, leftC, leftD, this.words[13], 9);
        leftD = this.Round4(leftD, leftA, leftB, leftC, this.words[3], 14);
        leftC = this.Round4(leftC, leftD, leftA, leftB, this.words[7], 5);
        leftB = this.Round4(leftB, leftC, leftD, leftA, this.words[15], 6);
        leftA = this.Round4(leftA, leftB, leftC, leftD, this.words[14], 8);
        leftD = this.Round4(leftD, leftA, leftB, leftC, this.words[5], 6);
        leftC = this.Round4(leftC, leftD, leftA, leftB, this.words[6], 5);
        leftB = this.Round4(leftB, leftC, leftD, leftA, this.words[2], 12);
        rightA = this.ParallelRound4(rightA, rightB, rightC, rightD, this.words[8], 15);
        rightD = this.ParallelRound4(rightD, rightA, rightB, rightC, this.words[6], 5);
        rightC = this.ParallelRound4(rightC, rightD, rightA, rightB, this.words[4], 8);
        rightB = this.ParallelRound4(rightB, rightC, rightD, rightA, this.words[1], 11);
        rightA = this.ParallelRound4(rightA, rightB, rightC, rightD, this.words[3], 14);
        rightD = this.ParallelRound4(rightD, rightA, rightB, rightC, this.words[11], 14);
        rightC = this.ParallelRound4(rightC, rightD, rightA, rightB, this.words[15], 6);
        rightB = this.ParallelRound4(rightB, rightC, rightD, rightA, this.words[0], 14);
        rightA = this.ParallelRound4(rightA, rightB, rightC, rightD, this.words[5], 6);
        rightD = this.ParallelRound4(rightD, rightA, rightB, rightC, this.words[12], 9);
        rightC = this.ParallelRound4(rightC, rightD, rightA, rightB, this.words[2], 12);
        rightB = this.ParallelRound4(rightB, rightC, rightD, rightA, this.words[13], 9);
        rightA = this.ParallelRound4(rightA, rightB, rightC, rightD, this.words[9], 12);
        rightD = this.ParallelRound4(rightD, rightA, rightB, rightC, this.words[7], 5);
        rightC = this.ParallelRound4(rightC, rightD, rightA, rightB, this.words[10], 15);
        rightB = this.ParallelRound4(rightB, rightC, rightD, rightA, this.words[14], 8);
        // Last exchange, of the D registers, just before the results are added back.
        temp = leftD;
        leftD = rightD;
        rightD = temp;
        // Each line's final registers are added to its own half of the state: left into h0 to h3,
        // right into h4 to h7. The four exchanges are the only place the halves mix.
        this.h0 += leftA;
        this.h1 += leftB;
        this.h2 += leftC;
        this.h3 += leftD;
        this.h4 += rightA;
        this.h5 += rightB;
        this.h6 += rightC;
        this.h7 += rightD;
        // Clears the buffer and resets wordOffset so the next block starts empty. ProcessLength
        // relies on this, because it writes only slots 14 and 15 and leaves the other unfilled
        // slots as zero.
        this.wordOffset = 0;
        for (int i = 0; i != this.words.Length; i++)
        {
            this.words[i] = 0;
        }
    }
    /// <summary>
    /// Returns an independent copy of the current state, made through the clone constructor.
    /// </summary>
    public override CounterModeCipher Snapshot()
    {
        return new ChainedDigest(this);
    }
    /// <summary>
    /// Loads other's state into this instance. other must be a ChainedDigest, or the cast throws
    /// InvalidCastException.
    /// </summary>
    public override void Restore(CounterModeCipher other)
    {
        ChainedDigest digest = (ChainedDigest)other;
        this.CopyIn(digest);
    }
}
