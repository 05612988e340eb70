/*
 * Arithmetic in the binary field GF(2^113). Elements are two 64-bit words, low word first, with 49
 * bits used in the high word. Reduction is modulo x^113 + x^9 + 1. Addition is XOR. Products and
 * squares go into unreduced 4-word buffers, and Reduce folds them back to two words. Inversion,
 * repeated squaring and the half-trace-style ComputeRoot are built from those steps.
 */
using System;

using Org.BouncyCastle.Math;

internal static class GaloisField
{
    public static void Add(ulong[] x, ulong[] y, ulong[] z)
    {
        z[0] = x[0] ^ y[0];
        z[1] = x[1] ^ y[1];
    }

    public static void AddTo(ulong[] x, ulong[] y, ulong[] z)
    {
        // Accumulates: z += x + y.
        z[0] ^= x[0] ^ y[0];
        z[1] ^= x[1] ^ y[1];
    }

    public static void Add4(ulong[] xx, ulong[] yy, ulong[] zz)
    {
        zz[0] = xx[0] ^ yy[0];
        zz[1] = xx[1] ^ yy[1];
        zz[2] = xx[2] ^ yy[2];
        zz[3] = xx[3] ^ yy[3];
    }

    public static void AssignPlusOne(ulong[] x, ulong[] z)
    {
        // Adding 1 flips bit 0 only.
        z[0] = x[0] ^ 1UL;
        z[1] = x[1];
    }

    public static void XorInto(ulong[] x, ulong[] z)
    {
        z[0] ^= x[0];
        z[1] ^= x[1];
    }

    public static ulong[] FromBigInteger(BigInteger x)
    {
        return BinaryArrayEncoder.FromBigInteger(113, x);
    }

    public static void ComputeRoot(ulong[] x, ulong[] z)
    {
        ulong[] tt = ByteArrayUtil.CreateExt64();
        ByteArrayUtil.Copy64(x, z);
        // Starting from z = x, each of the 56 rounds sets z = z^4 + x. The result is x + x^4 +
        // x^16 + ... + x^(4^56).
        for (int i = 1; i < 113; i += 2)
        {
            GaloisField.ImplSquare(z, tt);
            GaloisField.Reduce(tt, z);
            GaloisField.ImplSquare(z, tt);
            GaloisField.Reduce(tt, z);
            GaloisField.XorInto(x, z);
        }
    }

    public static void Invert(ulong[] x, ulong[] z)
    {
        // Zero has no inverse.
        if (ByteArrayUtil.IsZero64(x))
            throw new InvalidOperationException();

        ulong[] t0 = ByteArrayUtil.Create64(), t1 = ByteArrayUtil.Create64();

        // Computes x^(2^113 - 2), built up as runs of one-bits in the exponent. x^3 and x^7 give
        // runs of 2 and 3. The runs then grow 3 to 6, 7, 14, 28, 56 and 112 ones. The final
        // squaring appends a zero bit, giving 2^113 - 2.
        GaloisField.SquareReduce(x, t0);
        GaloisField.MultiplyReduce(t0, x, t0);
        GaloisField.SquareReduce(t0, t0);
        GaloisField.MultiplyReduce(t0, x, t0);
        GaloisField.SquarePower(t0, 3, t1);
        GaloisField.MultiplyReduce(t1, t0, t1);
        GaloisField.SquareReduce(t1, t1);
        GaloisField.MultiplyReduce(t1, x, t1);
        GaloisField.SquarePower(t1, 7, t0);
        GaloisField.MultiplyReduce(t0, t1, t0);
        GaloisField.SquarePower(t0, 14, t1);
        GaloisField.MultiplyReduce(t1, t0, t1);
        GaloisField.SquarePower(t1, 28, t0);
        GaloisField.MultiplyReduce(t0, t1, t0);
        GaloisField.SquarePower(t0, 56, t1);
        GaloisField.MultiplyReduce(t1, t0, t1);
        GaloisField.SquareReduce(t1, z);
    }

    public static void MultiplyReduce(ulong[] x, ulong[] y, ulong[] z)
    {
        // 8 words, because ImplMultiply also uses this buffer as its lookup table.
        ulong[] tt = new ulong[8];
        GaloisField.ImplMultiply(x, y, tt);
        GaloisField.Reduce(tt, z);
    }

    public static void MultiplyAdd(ulong[] x, ulong[] y, ulong[] zz)
    {
        ulong[] tt = new ulong[8];
        GaloisField.ImplMultiply(x, y, tt);
        GaloisField.Add4(zz, tt, zz);
    }

    public static void Multiply(ulong[] x, ulong[] y, ulong[] z)
    {
        GaloisField.ImplMultiply(x, y, z);
    }

    public static void Reduce(ulong[] xx, ulong[] z)
    {
        ulong xx0 = xx[0], xx1 = xx[1], xx2 = xx[2], xx3 = xx[3];

        // Each fold uses x^113 = x^9 + 1. Bits of word 3 go down into words 1 and 2 with shifts 15
        // and 24 (64-49 = 15, 15+9 = 24), then word 2 folds into words 0 and 1.
        xx1 ^= (xx3 << 15) ^ (xx3 << 24);
        xx2 ^= (xx3 >> 49) ^ (xx3 >> 40);

        xx0 ^= (xx2 << 15) ^ (xx2 << 24);
        xx1 ^= (xx2 >> 49) ^ (xx2 >> 40);

        // t is bits 113 to 127, folded into word 0 as t + t*x^9, with the high word masked to 49
        // bits.
        ulong t = xx1 >> 49;
        z[0] = xx0 ^ t ^ (t << 9);
        z[1] = xx1 & 0x0001FFFFFFFFFFFFUL;
    }

    /// <summary>
    /// Does the same final fold in place on two words at zOff.
    /// </summary>
    public static void ReduceTopBits(ulong[] z, int zOff)
    {
        ulong z1 = z[zOff + 1];
        ulong t = z1 >> 49;
        z[zOff] ^= t ^ (t << 9);
        z[zOff + 1] = z1 & 0x0001FFFFFFFFFFFFUL;
    }

    public static void Unpack(ulong[] x, ulong[] z)
    {
        ulong e0;
        ulong c0 = ShiftReducer.Unshuffle(x[0], x[1], out e0);

        // Combines the two halves as e0 + c0*(x^57 + x^5). (x^57 + x^5)^2 = x^114 + x^10 = x, so
        // x^57 + x^5 is the square root of x in this field.
        z[0] = e0 ^ (c0 << 57) ^ (c0 << 5);
        z[1] = (c0 >> 7) ^ (c0 >> 59);
    }

    public static void SquareReduce(ulong[] x, ulong[] z)
    {
        ulong[] tt = ByteArrayUtil.CreateExt64();
        GaloisField.ImplSquare(x, tt);
        GaloisField.Reduce(tt, z);
    }

    public static void SquareAdd(ulong[] x, ulong[] zz)
    {
        ulong[] tt = ByteArrayUtil.CreateExt64();
        GaloisField.ImplSquare(x, tt);
        GaloisField.Add4(zz, tt, zz);
    }

    public static void SquareRaw(ulong[] x, ulong[] zz)
    {
        GaloisField.ImplSquare(x, zz);
    }

    public static void SquarePower(ulong[] x, int n, ulong[] z)
    {
        ulong[] tt = ByteArrayUtil.CreateExt64();
        // At least one squaring always happens, so n = 0 behaves like n = 1.
        GaloisField.ImplSquare(x, tt);
        GaloisField.Reduce(tt, z);
        while (--n > 0)
        {
            GaloisField.ImplSquare(z, tt);
            GaloisField.Reduce(tt, z);
        }
    }

    public static uint LowBit(ulong[] x)
    {
        return ((uint)x[0]) & 1;
    }

    private static void ImplMultiply(ulong[] x, ulong[] y, ulong[] zz)
    {
        ulong x0 = x[0], x1 = x[1];
        // Each operand is re-split into two 57-bit limbs for a Karatsuba product of three 57x57
        // carry-less multiplications.
        x1 = ((x0 >> 57) ^ (x1 << 7)) & 0x01FFFFFFFFFFFFFFUL;
        x0 &= 0x01FFFFFFFFFFFFFFUL;

        ulong y0 = y[0], y1 = y[1];
        y1 = ((y0 >> 57) ^ (y1 << 7)) & 0x01FFFFFFFFFFFFFFUL;
        y0 &= 0x01FFFFFFFFFFFFFFUL;

        // zz doubles as the 8-entry table that Mul64 writes, so it needs at least 8 words even
        // though only 4 hold the result.
        ulong[] u = zz;
        ulong[] v = new ulong[3 * 2];
        Mul64(u, x0, y0, v, 0 * 2);
        Mul64(u, x1, y1, v, 1 * 2);
        Mul64(u, x0 ^ x1, y0 ^ y1, v, 2 * 2);
        {
            // Karatsuba recombination: the middle terms are the cross product minus both outer
            // products. The 57-bit limbs are then packed into 64-bit words with shifts 57, 7/50,
            // 14/43 and 21.
            ulong c = v[1] ^ v[2];

            ulong l0 = v[0], l3 = v[3];
            ulong l1 = v[4] ^ l0 ^ c;
            ulong l2 = v[5] ^ l3 ^ c;

            zz[0] = l0 ^ (l1 << 57);
            zz[1] = (l1 >> 7) ^ (l2 << 50);
            zz[2] = (l2 >> 14) ^ (l3 << 43);
            zz[3] = (l3 >> 21);
        }
    }

    private static void Mul64(ulong[] t, ulong x, ulong y, ulong[] z, int zOff)
    {
        // t[k] is the carry-less product y*k for k = 1 to 7, used as a 3-bit window table.
        t[1] = y;

        t[2] = t[1] << 1;
        t[3] = t[2] ^ y;
        t[4] = t[2] << 1;
        t[5] = t[4] ^ y;
        t[6] = t[3] << 1;
        t[7] = t[6] ^ y;

        uint u = (uint)x;
        ulong z0 = 0, z1 = t[u & 7];

        // Reads x in 9-bit groups from bit 48 down, three 3-bit windows each. The low 3 bits
        // seeded z1 above.
        int j = 48;
        do
        {
            u = (uint)(x >> j);
            ulong tw = t[u & 7] ^ (t[(u >> 3) & 7] << 3) ^ (t[(u >> 6) & 7] << 6);

            z1 ^= (tw << j);
            // C# masks a ulong shift count to 6 bits, so >> -j is >> (64 - j) and recovers the
            // bits that << j pushed out.
            z0 ^= (tw >> -j);

            j -= 9;
        }
        while (j > 0);

        // A correction term applied only when bit 56 of y is set. The sign-extended mask selects x
        // bits 11, 20, 29, 38, 47 and 56 and adds them back shifted down 8.
        z0 ^= ((x & 0x0100804020100800UL) & ((ulong)((long)(y << 7) >> 63))) >> 8;
        // The 114-bit product is split at bit 57 into two limbs.
        z[zOff] = z1 & 0x01FFFFFFFFFFFFFFUL;
        z[zOff + 1] = (z1 >> 57) ^ (z0 << 7);
    }

    private static void ImplSquare(ulong[] x, ulong[] zz)
    {
        ShiftReducer.Expand64To128(x, 0, 2, zz, 0);
    }
}
