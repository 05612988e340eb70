/*
 * Implements 56-byte Montgomery-ladder scalar multiplication over 448-bit values, along with key
 * generation and scalar clamping. GenerateKey fills a key with random bytes and clamps it.
 * ScalarMultiplyLadder decodes and clamps the scalar into 14 words, runs the ladder over the input
 * u value and writes 56 bytes to r, and Verify runs that same ladder before checking the result
 * bytes. ComputePublicPoint, reached through ScalarMultiplyBase, derives its output from two
 * coordinates filled by CipherCore3.agxq rather than from an input point.
 */
using System;

internal static class Ed448Arithmetic
{
    private const int CRYPTO_BYTES = 56;

    /// <summary>
    /// Returns the negation of ArrayCopier.acro applied to the 56 bytes the ladder wrote at r+rOff.
    /// </summary>
    public static bool Verify(byte[] k, int kOff, byte[] u, int uOff, byte[] r, int rOff)
    {
        Ed448Arithmetic.ScalarMultiplyLadder(k, kOff, u, uOff, r, rOff);
        return !ArrayCopier.acro(r, rOff, 56);
    }

    /// <summary>
    /// Clears the low two bits of the first byte and sets the top bit of the last byte: for
    /// example, k[0]=0x37 becomes 0x34 and k[55]=0x12 becomes 0x92. A null key, or any length other
    /// than 56, throws.
    /// </summary>
    public static void ClampScalar(byte[] k)
    {
        if (k == null)
            throw new ArgumentNullException(StringTable.xjd(-301830281));
        if (k.Length != CRYPTO_BYTES)
            throw new ArgumentException(StringTable.xjd(-301284531));

        k[0] &= 0xFC;
        k[CRYPTO_BYTES - 1] |= 0x80;
    }

    /// <summary>
    /// Applies the same clamping to the decoded words: it clears bits 0 and 1 of n[0] and sets bit
    /// 31 of the last word, which is bit 447 for 14 words. n.Length sets how many 4-byte groups are
    /// read, so k needs 4*n.Length bytes from kOff.
    /// </summary>
    private static void DecodeScalar(byte[] k, int kOff, uint[] n)
    {
        for (int i = 0; i < n.Length; ++i)
        {
            n[i] = kq.nny(k, kOff + i * 4);
        }

        n[0] &= 0xFFFFFFFC;
        n[n.Length - 1] |= 0x80000000U;
    }

    /// <summary>
    /// Fills all 56 bytes from random before clamping, so the result always has the clamped bit
    /// pattern.
    /// </summary>
    public static void GenerateKey(RandomSource3 random, byte[] k)
    {
        if (random == null)
            throw new ArgumentNullException(StringTable.xjd(-301830292));
        if (k == null)
            throw new ArgumentNullException(StringTable.xjd(-301830311));
        if (k.Length != CRYPTO_BYTES)
            throw new ArgumentException(StringTable.xjd(-301284531));

        random.NextBytes(k);

        ClampScalar(k);
    }

    public static void ScalarMultiplyBase(byte[] k, int kOff, byte[] r, int rOff)
    {
        Ed448Arithmetic.ComputePublicPoint(k, kOff, r, rOff);
    }

    private static void PointDouble(uint[] x1, uint[] z1)
    {
        uint[] t1 = kq.nnx();
        uint[] t2 = kq.nnx();

        kq.nnx(x1, z1, t1);
        kq.nnz(x1, z1, t2);

        kq.noe(t1, t1);
        kq.noe(t2, t2);

        kq.nny(t1, t2, x1);
        kq.nnz(t1, t2, t1);

        kq.nnx(t1, 39082, z1);

        kq.nnx(z1, t2, z1);
        kq.nny(z1, t1, z1);
    }

    public static void Initialize()
    {
        CipherCore3.agxq();
    }

    public static void ScalarMultiplyLadder(byte[] k, int kOff, byte[] u, int uOff, byte[] r, int rOff)
    {
        ArrayCopier.acsd<byte>(k, kOff, CRYPTO_BYTES);
        ArrayCopier.acsd<byte>(u, uOff, CRYPTO_BYTES);
        ArrayCopier.acsd<byte>(r, rOff, CRYPTO_BYTES);

        // 14 words of 32 bits hold the 448-bit, 56-byte scalar.
        uint[] n = new uint[14];

        Ed448Arithmetic.DecodeScalar(k, kOff, n);

        uint[] x1  = kq.nnx();
               kq.nny(u, uOff, x1, 0);

        uint[] x2  = kq.nnx();
               kq.nnx(x1, 0, x2, 0);

        uint[] z2  = kq.nnx();
               z2[0] = 1;

        uint[] x3 = kq.nnx();
               x3[0] = 1;

        uint[] z3 = kq.nnx();

        uint[] t1 = kq.nnx(), t2 = kq.nnx();

        // Bit 447 is set by clamping but is never read here. The loop decrements before reading,
        // so it reads bits 446 down to 1, which makes 446 steps in all, and swap starts at 1.
        int pos = 447;
        int swap = 1;
        do
        {
            kq.nnx(x3, z3, t1);
            kq.nnz(x3, z3, x3);

            kq.nnx(x2, z2, z3);
            kq.nnz(x2, z2, x2);

            kq.nny(t1, x2, t1);
            kq.nny(x3, z3, x3);

            kq.noe(z3, z3);
            kq.noe(x2, x2);

            kq.nnz(z3, x2, t2);
            kq.nnx(t2, 39082, z2);
            kq.nnx(z2, x2, z2);
            kq.nny(z2, t2, z2);
            kq.nny(x2, z3, x2);
            kq.nnz(t1, x3, z3);
            kq.nnx(t1, x3, x3);
            kq.noe(x3, x3);
            kq.noe(z3, z3);
            kq.nny(z3, x1, z3);
            --pos;

            // Locates bit pos within the words: pos=446 gives word 13 and shift 30, and pos=33
            // gives word 1 and shift 1.
            int w = pos >> 5, sh = pos & 0x1F;
            int b = (int)(n[w] >> sh) & 1;

            // swap holds the previous bit, so XOR with the current bit is 1 only when two
            // consecutive bits differ; afterwards it is reset to the current bit for the next
            // step.
            swap ^= b;
            kq.nnx(swap, x2, x3);
            kq.nnx(swap, z2, z3);
            swap = b;

        } while (pos >= 2);

        // Bits 0 and 1 were cleared by DecodeScalar and are never read by the loop; two
        // PointDouble passes follow instead.
        for (int i = 0; i < 2; ++i)
        {
            Ed448Arithmetic.PointDouble(x2, z2);
        }

        kq.noa(z2, z2);
        kq.nny(x2, z2, x2);
        kq.nnz(x2);

        kq.nnx(x2, r, rOff);
    }

    /// <summary>
    /// Takes no input point: CipherCore3.agxq fills xK and yK from the scalar, and the steps below
    /// combine them into the one value copied to r.
    /// </summary>
    public static void ComputePublicPoint(byte[] k, int kOff, byte[] r, int rOff)
    {
        ArrayCopier.acsd<byte>(k, kOff, CRYPTO_BYTES);
        ArrayCopier.acsd<byte>(r, rOff, CRYPTO_BYTES);

        uint[] xK = kq.nnx();
        uint[] yK = kq.nnx();
        CipherCore3.agxq(k, kOff, xK, yK);
        kq.noa(xK, xK);
        kq.nny(xK, yK, xK);
        kq.noe(xK, xK);
        kq.nnz(xK);

        kq.nnx(xK, r, rOff);
    }
}
