/*
 * Computes a RIPEMD-160 digest: input arrives four bytes at a time as little-endian words, sixteen
 * words fill one 512-bit block, and each full block is mixed into five 32-bit chaining values by
 * ProcessFinal. ProcessLength puts the 64-bit bit count into the last two words of the final
 * block, and ReadBytes calls Pad, writes the chaining values out as twenty bytes and resets. The
 * whole state is the five chaining values, the word buffer and its fill offset, plus the base
 * class state. The copy constructor, Snapshot and Restore copy all of it, so a copy can continue
 * from the same point and take different data.
 */
using System;
internal sealed class Digest160 : BlockHashBase2 {
    /// <summary>
    /// First of the five 32-bit chaining values h0 to h4 that together form the running digest and,
    /// after Pad, the result.
    /// </summary>
    private int h0;
    private int h1;
    private int h2;
    private int h3;
    private int h4;
    /// <summary>
    /// Count of words already placed in the current block; it is 0 to 15 between calls, since
    /// reaching 16 triggers compression, which resets it to 0.
    /// </summary>
    private int wordOffset;
    /// <summary>
    /// Current 512-bit block as sixteen 32-bit words; slots not yet written stay zero because Flush
    /// and ProcessFinal clear the whole array.
    /// </summary>
    private int[] words = new int[16];
    /// <summary>
    /// Starts from the initial chaining values and an empty buffer by calling Flush.
    /// </summary>
    public Digest160() {
        Flush();
    }
    /// <summary>
    /// Copy constructor: the base copies its own state, then CopyIn takes over the chaining values,
    /// the buffered block and the fill offset.
    /// </summary>
    public Digest160(Digest160 other):base((BlockHashBase2)other) {
        CopyIn(other);
    }
    /// <summary>
    /// Copies the other digest's state into this one, base part first, then the fields this class
    /// adds.
    /// </summary>
    private void CopyIn(Digest160 other) {
        CopyStateFrom((BlockHashBase2)other);
        h0 = other.h0;
        h1 = other.h1;
        h2 = other.h2;
        h3 = other.h3;
        h4 = other.h4;
        // Copies elements into this instance's own array instead of taking the reference, so the
        // two digests never share a buffer and can be fed different data afterward.
        Array.Copy(other.words, 0, words, 0, other.words.Length);
        wordOffset = other.wordOffset;
    }
    /// <summary>
    /// Returns the entry that StringTable holds under this fixed key.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string ReadText() {
        return StringTable.GetString(-301777284);
    }
    /// <summary>
    /// Reports 20, the digest length in bytes, matching the five four-byte words that ReadBytes
    /// writes.
    /// </summary>
    public override int Position() {
        return 20;
    }
    /// <summary>
    /// Takes four bytes starting at offset as the next message word, lowest byte first. Example:
    /// bytes 01 02 03 04 become the word 0x04030201.
    /// </summary>
    internal override void ProcessBlock(byte[] input, int offset) {
        words[wordOffset++] = (int)ByteConverter2.ReadUInt32LE(input, offset);
        // The sixteenth word completes a block; compressing it also resets wordOffset and clears
        // the buffer.
        if (wordOffset == 16) {
            ProcessFinal();
        }
    }
    /// <summary>
    /// Stores the message length in bits in the last two words of the block, the low 32 bits in
    /// words[14] and the high 32 bits in words[15]. Example: a length of 0x100000008 bits puts 8 in
    /// words[14] and 1 in words[15].
    /// </summary>
    internal override void ProcessLength(long bitLength) {
        // With fifteen words already used, words[14] is taken and the length does not fit, so that
        // block is compressed first and the length goes into a fresh, zeroed block.
        if (wordOffset > 14) {
            ProcessFinal();
        }
        words[14] = (int)(bitLength & 0xFFFFFFFFL);
        // Casting to ulong makes the right shift logical, so the high word gets the length's own
        // upper bits and no copied sign bits.
        words[15] = (int)((ulong)bitLength >> 32);
    }
    /// <summary>
    /// Calls Pad, then writes h0 through h4 little-endian as 20 bytes from offset, so output needs
    /// room for offset + 20 bytes. The trailing Flush returns the instance to its initial state, so
    /// the next input starts a new message and a second call does not extend the old one.
    /// </summary>
    public override int ReadBytes(byte[] output, int offset) {
        Pad();
        ByteConverter2.WriteUInt32LE((uint)h0, output, offset);
        ByteConverter2.WriteUInt32LE((uint)h1, output, offset + 4);
        ByteConverter2.WriteUInt32LE((uint)h2, output, offset + 8);
        ByteConverter2.WriteUInt32LE((uint)h3, output, offset + 12);
        ByteConverter2.WriteUInt32LE((uint)h4, output, offset + 16);
        Flush();
        return 20;
    }
    /// <summary>
    /// Resets the base state, loads the RIPEMD-160 initial chaining values and empties the block.
    /// </summary>
    public override void Flush() {
        base.Flush();
        // Same five starting words as the standard defines, written as signed 32-bit integers.
        h0 = 1732584193;
        h1 = -271733879;
        h2 = -1732584194;
        h3 = 271733878;
        h4 = -1009589776;
        wordOffset = 0;
        // Zeroing matters: ProcessLength writes only words 14 and 15, so any slot not filled by
        // data in the final block enters the compression as zero.
        for (int i = 0; i != words.Length; i++) {
            words[i] = 0;
        }
    }
    /// <summary>
    /// Rotates a 32-bit value left by bits; the right shift goes through uint, so zeros and not
    /// copies of the sign bit come in from the top. Example: RotateLeft(0x80000001, 1) gives
    /// 0x00000003. The calls here use amounts from 5 to 15.
    /// </summary>
    private int RotateLeft(int value, int bits) {
        return value << bits | (int)((uint)value >> 32 - bits);
    }
    /// <summary>
    /// Bitwise XOR of all three inputs; used in the first left round and the last right round.
    /// </summary>
    private int F1(int x, int y, int z) {
        return x ^ y ^ z;
    }
    /// <summary>
    /// Bitwise choice: each result bit comes from y where x has a 1 and from z where x has a 0.
    /// Example: x = 1100, y = 1010, z = 0110 gives 1000 from y and 0010 from z, so 1010.
    /// </summary>
    private int F2(int x, int y, int z) {
        return x & y | ~x & z;
    }
    /// <summary>
    /// Bitwise (x OR NOT y) XOR z; it is the round function of the third round in both lines.
    /// </summary>
    private int F3(int x, int y, int z) {
        return (x | ~y) ^ z;
    }
    /// <summary>
    /// Bitwise choice steered by z: each result bit comes from x where z has a 1 and from y where z
    /// has a 0.
    /// </summary>
    private int F4(int x, int y, int z) {
        return x & z | y & ~z;
    }
    /// <summary>
    /// Bitwise x XOR (y OR NOT z); used in the last left round and the first right round.
    /// </summary>
    private int F5(int x, int y, int z) {
        return x ^ (y | ~z);
    }
    /// <summary>
    /// Compresses the sixteen buffered words into the chaining values with two independent lines of
    /// five rounds, each round having sixteen steps. The left line works in a1 to e1 and the right
    /// line in a2 to e2, and both start from h0 to h4.
    /// </summary>
    internal override void ProcessFinal() {
        // Working words of the left line, seeded from the current chaining values.
        int a1 = h0, b1 = h1, c1 = h2, d1 = h3, e1 = h4;
        // Working words of the right line, seeded from the same chaining values as the left line.
        int a2 = h0, b2 = h1, c2 = h2, d2 = h3, e2 = h4;
        // Each step adds the round function of three working words, one message word and the round
        // constant to a fourth working word, rotates the sum left by a step-specific amount and
        // adds the fifth word; the middle word of the three is then rotated left by 10. Left round
        // 1 uses F1, takes the message words in order 0 to 15 and adds no constant.
        a1 = RotateLeft(a1 + F1(b1, c1, d1) + words[0], 11) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F1(a1, b1, c1) + words[1], 14) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F1(e1, a1, b1) + words[2], 15) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F1(d1, e1, a1) + words[3], 12) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F1(c1, d1, e1) + words[4], 5) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F1(b1, c1, d1) + words[5], 8) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F1(a1, b1, c1) + words[6], 7) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F1(e1, a1, b1) + words[7], 9) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F1(d1, e1, a1) + words[8], 11) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F1(c1, d1, e1) + words[9], 13) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F1(b1, c1, d1) + words[10], 14) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F1(a1, b1, c1) + words[11], 15) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F1(e1, a1, b1) + words[12], 6) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F1(d1, e1, a1) + words[13], 7) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F1(c1, d1, e1) + words[14], 9) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F1(b1, c1, d1) + words[15], 8) + e1;
        c1 = RotateLeft(c1, 10);
        // Right round 1 uses F5 with its own constant and takes the message words in a different
        // order, starting 5, 14, 7, 0. The two lines share no working variables, so running all
        // left steps before the right ones would give the same result; only the order of steps
        // within each line matters.
        a2 = RotateLeft(a2 + F5(b2, c2, d2) + words[5] + 1352829926, 8) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F5(a2, b2, c2) + words[14] + 1352829926, 9) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F5(e2, a2, b2) + words[7] + 1352829926, 9) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F5(d2, e2, a2) + words[0] + 1352829926, 11) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F5(c2, d2, e2) + words[9] + 1352829926, 13) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F5(b2, c2, d2) + words[2] + 1352829926, 15) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F5(a2, b2, c2) + words[11] + 1352829926, 15) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F5(e2, a2, b2) + words[4] + 1352829926, 5) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F5(d2, e2, a2) + words[13] + 1352829926, 7) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F5(c2, d2, e2) + words[6] + 1352829926, 7) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F5(b2, c2, d2) + words[15] + 1352829926, 8) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F5(a2, b2, c2) + words[8] + 1352829926, 11) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F5(e2, a2, b2) + words[1] + 1352829926, 14) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F5(d2, e2, a2) + words[10] + 1352829926, 14) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F5(c2, d2, e2) + words[3] + 1352829926, 12) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F5(b2, c2, d2) + words[12] + 1352829926, 6) + e2;
        c2 = RotateLeft(c2, 10);
        // Left round 2 uses F2 and starts at e1: each step moves the word roles one place, and 16
        // steps leave them one place on (16 mod 5 = 1). Round 3 therefore starts at d1, round 4 at
        // c1 and round 5 at b1.
        e1 = RotateLeft(e1 + F2(a1, b1, c1) + words[7] + 1518500249, 7) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F2(e1, a1, b1) + words[4] + 1518500249, 6) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F2(d1, e1, a1) + words[13] + 1518500249, 8) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F2(c1, d1, e1) + words[1] + 1518500249, 13) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F2(b1, c1, d1) + words[10] + 1518500249, 11) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F2(a1, b1, c1) + words[6] + 1518500249, 9) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F2(e1, a1, b1) + words[15] + 1518500249, 7) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F2(d1, e1, a1) + words[3] + 1518500249, 15) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F2(c1, d1, e1) + words[12] + 1518500249, 7) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F2(b1, c1, d1) + words[0] + 1518500249, 12) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F2(a1, b1, c1) + words[9] + 1518500249, 15) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F2(e1, a1, b1) + words[5] + 1518500249, 9) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F2(d1, e1, a1) + words[2] + 1518500249, 11) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F2(c1, d1, e1) + words[14] + 1518500249, 7) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F2(b1, c1, d1) + words[11] + 1518500249, 13) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F2(a1, b1, c1) + words[8] + 1518500249, 12) + d1;
        b1 = RotateLeft(b1, 10);
        // Right round 2 uses F4, with its own constant and word order, and starts at e2 for the
        // same reason as the left line.
        e2 = RotateLeft(e2 + F4(a2, b2, c2) + words[6] + 1548603684, 9) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F4(e2, a2, b2) + words[11] + 1548603684, 13) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F4(d2, e2, a2) + words[3] + 1548603684, 15) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F4(c2, d2, e2) + words[7] + 1548603684, 7) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F4(b2, c2, d2) + words[0] + 1548603684, 12) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F4(a2, b2, c2) + words[13] + 1548603684, 8) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F4(e2, a2, b2) + words[5] + 1548603684, 9) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F4(d2, e2, a2) + words[10] + 1548603684, 11) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F4(c2, d2, e2) + words[14] + 1548603684, 7) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F4(b2, c2, d2) + words[15] + 1548603684, 7) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F4(a2, b2, c2) + words[8] + 1548603684, 12) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F4(e2, a2, b2) + words[12] + 1548603684, 7) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F4(d2, e2, a2) + words[4] + 1548603684, 6) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F4(c2, d2, e2) + words[9] + 1548603684, 15) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F4(b2, c2, d2) + words[1] + 1548603684, 13) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F4(a2, b2, c2) + words[2] + 1548603684, 11) + d2;
        b2 = RotateLeft(b2, 10);
        // Left round 3 uses F3 and starts at d1 after 32 steps.
        d1 = RotateLeft(d1 + F3(e1, a1, b1) + words[3] + 1859775393, 11) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F3(d1, e1, a1) + words[10] + 1859775393, 13) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F3(c1, d1, e1) + words[14] + 1859775393, 6) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F3(b1, c1, d1) + words[4] + 1859775393, 7) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F3(a1, b1, c1) + words[9] + 1859775393, 14) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F3(e1, a1, b1) + words[15] + 1859775393, 9) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F3(d1, e1, a1) + words[8] + 1859775393, 13) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F3(c1, d1, e1) + words[1] + 1859775393, 15) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F3(b1, c1, d1) + words[2] + 1859775393, 14) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F3(a1, b1, c1) + words[7] + 1859775393, 8) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F3(e1, a1, b1) + words[0] + 1859775393, 13) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F3(d1, e1, a1) + words[6] + 1859775393, 6) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F3(c1, d1, e1) + words[13] + 1859775393, 5) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F3(b1, c1, d1) + words[11] + 1859775393, 12) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F3(a1, b1, c1) + words[5] + 1859775393, 7) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F3(e1, a1, b1) + words[12] + 1859775393, 5) + c1;
        a1 = RotateLeft(a1, 10);
        // Right round 3 also uses F3; it is the only round where both lines use the same function.
        d2 = RotateLeft(d2 + F3(e2, a2, b2) + words[15] + 1836072691, 9) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F3(d2, e2, a2) + words[5] + 1836072691, 7) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F3(c2, d2, e2) + words[1] + 1836072691, 15) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F3(b2, c2, d2) + words[3] + 1836072691, 11) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F3(a2, b2, c2) + words[7] + 1836072691, 8) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F3(e2, a2, b2) + words[14] + 1836072691, 6) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F3(d2, e2, a2) + words[6] + 1836072691, 6) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F3(c2, d2, e2) + words[9] + 1836072691, 14) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F3(b2, c2, d2) + words[11] + 1836072691, 12) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F3(a2, b2, c2) + words[8] + 1836072691, 13) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F3(e2, a2, b2) + words[12] + 1836072691, 5) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F3(d2, e2, a2) + words[2] + 1836072691, 14) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F3(c2, d2, e2) + words[10] + 1836072691, 13) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F3(b2, c2, d2) + words[0] + 1836072691, 13) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F3(a2, b2, c2) + words[4] + 1836072691, 7) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F3(e2, a2, b2) + words[13] + 1836072691, 5) + c2;
        a2 = RotateLeft(a2, 10);
        // Left round 4 uses F4 and starts at c1.
        c1 = RotateLeft(c1 + F4(d1, e1, a1) + words[1] + -1894007588, 11) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F4(c1, d1, e1) + words[9] + -1894007588, 12) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F4(b1, c1, d1) + words[11] + -1894007588, 14) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F4(a1, b1, c1) + words[10] + -1894007588, 15) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F4(e1, a1, b1) + words[0] + -1894007588, 14) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F4(d1, e1, a1) + words[8] + -1894007588, 15) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F4(c1, d1, e1) + words[12] + -1894007588, 9) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F4(b1, c1, d1) + words[4] + -1894007588, 8) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F4(a1, b1, c1) + words[13] + -1894007588, 9) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F4(e1, a1, b1) + words[3] + -1894007588, 14) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F4(d1, e1, a1) + words[7] + -1894007588, 5) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F4(c1, d1, e1) + words[15] + -1894007588, 6) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F4(b1, c1, d1) + words[14] + -1894007588, 8) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F4(a1, b1, c1) + words[5] + -1894007588, 6) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F4(e1, a1, b1) + words[6] + -1894007588, 5) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F4(d1, e1, a1) + words[2] + -1894007588, 12) + b1;
        e1 = RotateLeft(e1, 10);
        // Right round 4 uses F2 with its own constant and word order.
        c2 = RotateLeft(c2 + F2(d2, e2, a2) + words[8] + 2053994217, 15) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F2(c2, d2, e2) + words[6] + 2053994217, 5) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F2(b2, c2, d2) + words[4] + 2053994217, 8) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F2(a2, b2, c2) + words[1] + 2053994217, 11) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F2(e2, a2, b2) + words[3] + 2053994217, 14) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F2(d2, e2, a2) + words[11] + 2053994217, 14) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F2(c2, d2, e2) + words[15] + 2053994217, 6) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F2(b2, c2, d2) + words[0] + 2053994217, 14) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F2(a2, b2, c2) + words[5] + 2053994217, 6) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F2(e2, a2, b2) + words[12] + 2053994217, 9) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F2(d2, e2, a2) + words[2] + 2053994217, 12) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F2(c2, d2, e2) + words[13] + 2053994217, 9) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F2(b2, c2, d2) + words[9] + 2053994217, 12) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F2(a2, b2, c2) + words[7] + 2053994217, 5) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F2(e2, a2, b2) + words[10] + 2053994217, 15) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F2(d2, e2, a2) + words[14] + 2053994217, 8) + b2;
        e2 = RotateLeft(e2, 10);
        // Left round 5 uses F5 and starts at b1.
        b1 = RotateLeft(b1 + F5(c1, d1, e1) + words[4] + -1454113458, 9) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F5(b1, c1, d1) + words[0] + -1454113458, 15) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F5(a1, b1, c1) + words[5] + -1454113458, 5) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F5(e1, a1, b1) + words[9] + -1454113458, 11) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F5(d1, e1, a1) + words[7] + -1454113458, 6) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F5(c1, d1, e1) + words[12] + -1454113458, 8) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F5(b1, c1, d1) + words[2] + -1454113458, 13) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F5(a1, b1, c1) + words[10] + -1454113458, 12) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F5(e1, a1, b1) + words[14] + -1454113458, 5) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F5(d1, e1, a1) + words[1] + -1454113458, 12) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F5(c1, d1, e1) + words[3] + -1454113458, 13) + a1;
        d1 = RotateLeft(d1, 10);
        a1 = RotateLeft(a1 + F5(b1, c1, d1) + words[8] + -1454113458, 14) + e1;
        c1 = RotateLeft(c1, 10);
        e1 = RotateLeft(e1 + F5(a1, b1, c1) + words[11] + -1454113458, 11) + d1;
        b1 = RotateLeft(b1, 10);
        d1 = RotateLeft(d1 + F5(e1, a1, b1) + words[6] + -1454113458, 8) + c1;
        a1 = RotateLeft(a1, 10);
        c1 = RotateLeft(c1 + F5(d1, e1, a1) + words[15] + -1454113458, 5) + b1;
        e1 = RotateLeft(e1, 10);
        b1 = RotateLeft(b1 + F5(c1, d1, e1) + words[13] + -1454113458, 6) + a1;
        d1 = RotateLeft(d1, 10);
        // Right round 5 uses F1 and, like left round 1, adds no constant.
        b2 = RotateLeft(b2 + F1(c2, d2, e2) + words[12], 8) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F1(b2, c2, d2) + words[15], 5) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F1(a2, b2, c2) + words[10], 12) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F1(e2, a2, b2) + words[4], 9) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F1(d2, e2, a2) + words[1], 12) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F1(c2, d2, e2) + words[5], 5) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F1(b2, c2, d2) + words[8], 14) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F1(a2, b2, c2) + words[7], 6) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F1(e2, a2, b2) + words[6], 8) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F1(d2, e2, a2) + words[2], 13) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F1(c2, d2, e2) + words[13], 6) + a2;
        d2 = RotateLeft(d2, 10);
        a2 = RotateLeft(a2 + F1(b2, c2, d2) + words[14], 5) + e2;
        c2 = RotateLeft(c2, 10);
        e2 = RotateLeft(e2 + F1(a2, b2, c2) + words[0], 15) + d2;
        b2 = RotateLeft(b2, 10);
        d2 = RotateLeft(d2 + F1(e2, a2, b2) + words[3], 13) + c2;
        a2 = RotateLeft(a2, 10);
        c2 = RotateLeft(c2 + F1(d2, e2, a2) + words[9], 11) + b2;
        e2 = RotateLeft(e2, 10);
        b2 = RotateLeft(b2 + F1(c2, d2, e2) + words[11], 11) + a2;
        d2 = RotateLeft(d2, 10);
        // Each new chaining value is the next old value plus one word from each line; for example,
        // new h1 = old h2 + d1 + e2. d2 picks up c1 + old h1 first because the next line
        // overwrites h1, and it becomes h0 only at the end because the h4 line still reads the old
        // h0.
        d2 += c1 + h1;
        h1 = h2 + d1 + e2;
        h2 = h3 + e1 + a2;
        h3 = h4 + a1 + b2;
        h4 = h0 + b1 + c2;
        h0 = d2;
        // Clears the buffer and offset, so the next block, including a final length-only block,
        // starts from zeros.
        wordOffset = 0;
        for (int i = 0; i != words.Length; i++) {
            words[i] = 0;
        }
    }
    /// <summary>
    /// Returns an independent copy holding the same partial state, so hashing can continue on the
    /// copy while this instance carries on separately.
    /// </summary>
    public override CounterModeCipher Snapshot() {
        return new Digest160(this);
    }
    /// <summary>
    /// Overwrites this instance's state with that of another Digest160; any other CounterModeCipher
    /// type fails the cast with an InvalidCastException.
    /// </summary>
    public override void Restore(CounterModeCipher other) {
        Digest160 source = (Digest160)other;
        CopyIn(source);
    }
}
