/*
 * Performs arithmetic modulo primeWords on 256-bit values held as eight 32-bit words, least
 * significant first, and also offers 16-word add, subtract and multiply-accumulate operations
 * bounded by PSquared. Each operation first computes a raw result with its carry through
 * ArrayUtil2 or BinaryArrayEncoder. It then takes the modulus off, or adds it back, once when a
 * carry, borrow or comparison shows the result left the range. Products and squares go through a
 * 16-word buffer that ReduceWide folds back to eight words, finishing in AddWord and the shared
 * SubPFrom step.
 */
using Org.BouncyCastle.Math;

internal sealed class FieldReducer
{
    public FieldReducer()
    {
    }

    /// <summary>
    /// The top word is 0xFFFFFFFF, so any value at or above this modulus must also have z[7] ==
    /// uint.MaxValue; callers test that word before the full comparison.
    /// </summary>
    internal static readonly uint[] primeWords = new uint[]{ 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0x00000000, 0x00000000, 0x00000000, 0x00000001, 0xFFFFFFFF };
    /// <summary>
    /// Its top word is 0xFFFFFFFE, which is why the 16-word methods check zz[15] &gt;= 0xFFFFFFFE
    /// before comparing against it.
    /// </summary>
    private static readonly uint[] PSquared = new uint[]{
        0x00000001, 0x00000000, 0x00000000, 0xFFFFFFFE, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFE, 0x00000001,
        0xFFFFFFFE, 0x00000001, 0xFFFFFFFE, 0x00000001, 0x00000001, 0xFFFFFFFE, 0x00000002, 0xFFFFFFFE
    };

    public static void Add(uint[] x, uint[] y, uint[] z)
    {
        // With both inputs below primeWords the sum stays under twice it, so one subtraction is
        // enough.
        if (ArrayUtil2.Add(x, y, z) != 0 || (z[7] == uint.MaxValue && ArrayUtil2.GreaterOrEqual(z, primeWords)))
        {
            SubPFrom(z);
        }
    }

    public static void AddModOrder(uint[] xx, uint[] yy, uint[] zz)
    {
        if (BinaryArrayEncoder.AddWords(16, xx, yy, zz) != 0 || (zz[15] >= 0xFFFFFFFE && BinaryArrayEncoder.GreaterOrEqualWords(16, zz, PSquared)))
        {
            BinaryArrayEncoder.SubtractFromWords(16, PSquared, zz);
        }
    }

    public static void DoubleMod(uint[] x, uint[] z)
    {
        if (BinaryArrayEncoder.Increment(8, x, z) != 0 || (z[7] == uint.MaxValue && ArrayUtil2.GreaterOrEqual(z, primeWords)))
        {
            SubPFrom(z);
        }
    }

    public static uint[] FromBigInteger(BigInteger x)
    {
        uint[] z = BinaryArrayEncoder.FromBigInteger(256, x);
        // One subtraction always suffices here: primeWords has its top word all ones, so twice it
        // exceeds any 256-bit value.
        if (z[7] == uint.MaxValue && ArrayUtil2.GreaterOrEqual(z, primeWords))
        {
            ArrayUtil2.SubtractFrom(primeWords, z, 0);
        }
        return z;
    }

    public static void Halve(uint[] x, uint[] z)
    {
        // An odd value gets primeWords added first; its low word 0xFFFFFFFF is odd, so the sum is
        // even. The add's carry is then shifted back in as the top bit, giving (x + primeWords) /
        // 2 exactly.
        if ((x[0] & 1) == 0)
        {
            BinaryArrayEncoder.ShiftDownBit(8, x, 0u, z);
            return;
        }
        uint carry = ArrayUtil2.Add(x, primeWords, z);
        BinaryArrayEncoder.ShiftDownBitInPlace(8, z, carry);
    }

    public static void Negate(uint[] x, uint[] z)
    {
        FieldSubtractor.Subtract(primeWords, x, z);
    }

    public static int GetSign(uint[] x)
    {
        // Returns BinaryArrayEncoder.IsZero, so callers read a nonzero result as "x is zero", not
        // as a sign.
        return (int)BinaryArrayEncoder.IsZero(8, x);
    }

    public static void Multiply(uint[] x, uint[] y, uint[] z)
    {
        // Allocates a buffer on each call; MultiplyWithTemp, SquareReduce and SquareRepeatedWith
        // take a caller buffer tt instead, which needs at least 16 words because ReduceWide reads
        // xx[0] to xx[15].
        uint[] tt = ArrayUtil2.CreateWide();
        ArrayUtil2.MultiplyWide(x, y, tt);
        ReduceWide(tt, z);
    }

    public static void MultiplyWithTemp(uint[] x, uint[] y, uint[] z, uint[] tt)
    {
        ArrayUtil2.MultiplyWide(x, y, tt);
        ReduceWide(tt, z);
    }

    public static void MultiplyModOrder(uint[] x, uint[] y, uint[] zz)
    {
        if (ArrayUtil2.MultiplyAddWide(x, y, zz) != 0 || (zz[15] >= 0xFFFFFFFE && BinaryArrayEncoder.GreaterOrEqualWords(16, zz, PSquared)))
        {
            BinaryArrayEncoder.SubtractFromWords(16, PSquared, zz);
        }
    }

    public static void NegateCopy(uint[] x, uint[] z)
    {
        // A zero input gives zero (primeWords minus itself) instead of primeWords.
        if (GetSign(x) != 0)
        {
            ArrayUtil2.Subtract(primeWords, primeWords, z);
            return;
        }
        ArrayUtil2.Subtract(primeWords, x, z);
    }

    public static void RandomElement(RandomSource3 r, uint[] z)
    {
        byte[] bb = new byte[32];
        // Rejection sampling: 32 bytes are read as eight little-endian words and redrawn until the
        // value is below primeWords, so an accepted value needs no reduction.
        do
        {
            r.NextBytes(bb);
            ByteConverter2.ToUInt32LittleEndian(bb, 0, z, 0, 8);
        }
        while (BinaryArrayEncoder.LessThan(8, z, primeWords) == 0);
    }

    public static void RandomNonZero(RandomSource3 r, uint[] z)
    {
        do
        {
            RandomElement(r, z);
        }
        while (GetSign(z) != 0);
    }

    public static void ReduceWide(uint[] xx, uint[] z)
    {
        long cc;
        // Signed 64-bit accumulators let each word's sum go negative. cc >>= 32 is an arithmetic
        // shift, so it carries a borrow of -1 into the next word just as it carries a positive
        // carry.
        long xx08 = xx[8];
        long xx09 = xx[9];
        long xx10 = xx[10];
        long xx11 = xx[11];
        long xx12 = xx[12];
        long xx13 = xx[13];
        long xx14 = xx[14];
        long xx15 = xx[15];

        // xx08 is lowered by 6 here and cc is raised by 6 just before the leftover carry word goes
        // to AddWord, which also performs the closing range check.
        xx08 -= 6L;

        long t0 = xx08 + xx09;
        long t1 = xx09 + xx10;
        long t2 = xx10 + xx11 - xx15;
        long t3 = xx11 + xx12;
        long t4 = xx12 + xx13;
        long t5 = xx13 + xx14;
        long t6 = xx14 + xx15;
        long t7 = t5 - t0;

        cc = 0L;
        cc += xx[0] - t3 - t7;
        z[0] = (uint)cc;
        cc >>= 32;
        cc += xx[1] + t1 - t4 - t6;
        z[1] = (uint)cc;
        cc >>= 32;
        cc += xx[2] + t2 - t5;
        z[2] = (uint)cc;
        cc >>= 32;
        cc += xx[3] + (t3 << 1) + t7 - t6;
        z[3] = (uint)cc;
        cc >>= 32;
        cc += xx[4] + (t4 << 1) + xx14 - t1;
        z[4] = (uint)cc;
        cc >>= 32;
        cc += xx[5] + (t5 << 1) - t2;
        z[5] = (uint)cc;
        cc >>= 32;
        cc += xx[6] + (t6 << 1) + t7;
        z[6] = (uint)cc;
        cc >>= 32;
        cc += xx[7] + (xx15 << 1) + xx08 - t2 - t4;
        z[7] = (uint)cc;
        cc >>= 32;
        cc += 6L;

        AddWord((uint)cc, z);
    }

    public static void AddWord(uint x, uint[] z)
    {
        // Adds x at words 0 and 7 and subtracts it at words 3 and 6, the same pattern SubPFrom
        // applies with 1, so a carry of x past the top word is folded back in one pass. The cc !=
        // 0 tests skip words 1–2 and 4–5 when no carry reaches them.
        long cc = 0L;
        if (x != 0u)
        {
            long xx08 = x;

            cc += z[0] + xx08;
            z[0] = (uint)cc;
            cc >>= 32;
            if (cc != 0L)
            {
                cc += z[1];
                z[1] = (uint)cc;
                cc >>= 32;
                cc += z[2];
                z[2] = (uint)cc;
                cc >>= 32;
            }
            cc += z[3] - xx08;
            z[3] = (uint)cc;
            cc >>= 32;
            if (cc != 0L)
            {
                cc += z[4];
                z[4] = (uint)cc;
                cc >>= 32;
                cc += z[5];
                z[5] = (uint)cc;
                cc >>= 32;
            }
            cc += z[6] - xx08;
            z[6] = (uint)cc;
            cc >>= 32;
            cc += z[7] + xx08;
            z[7] = (uint)cc;
            cc >>= 32;
        }

        if (cc != 0L || (z[7] == uint.MaxValue && ArrayUtil2.GreaterOrEqual(z, primeWords)))
        {
            SubPFrom(z);
        }
    }

    public static void Square(uint[] x, uint[] z)
    {
        uint[] tt = ArrayUtil2.CreateWide();
        ArrayUtil2.SquareWide(x, tt);
        ReduceWide(tt, z);
    }

    public static void SquareReduce(uint[] x, uint[] z, uint[] tt)
    {
        ArrayUtil2.SquareWide(x, tt);
        ReduceWide(tt, z);
    }

    public static void SquareRepeated(uint[] x, int n, uint[] z)
    {
        // The first squaring is unconditional and the loop runs while --n > 0, so n = 3 gives one
        // squaring before the loop and two inside, and n <= 1 still gives one.
        uint[] tt = ArrayUtil2.CreateWide();
        ArrayUtil2.SquareWide(x, tt);
        ReduceWide(tt, z);

        while (--n > 0)
        {
            ArrayUtil2.SquareWide(z, tt);
            ReduceWide(tt, z);
        }
    }

    public static void SquareRepeatedWith(uint[] x, int n, uint[] z, uint[] tt)
    {
        ArrayUtil2.SquareWide(x, tt);
        ReduceWide(tt, z);

        while (--n > 0)
        {
            ArrayUtil2.SquareWide(z, tt);
            ReduceWide(tt, z);
        }
    }

    public static void SubtractMod(uint[] x, uint[] y, uint[] z)
    {
        if (ArrayUtil2.Subtract(x, y, z) != 0)
        {
            AddPTo(z);
        }
    }

    public static void SubtractModOrder(uint[] xx, uint[] yy, uint[] zz)
    {
        if (BinaryArrayEncoder.SubtractWords(16, xx, yy, zz) != 0)
        {
            BinaryArrayEncoder.AddToWords(16, PSquared, zz);
        }
    }

    public static void ShiftLeftOne(uint[] x, uint[] z)
    {
        if (BinaryArrayEncoder.ShiftUpBit(8, x, 0u, z) != 0u || (z[7] == uint.MaxValue && ArrayUtil2.GreaterOrEqual(z, primeWords)))
        {
            SubPFrom(z);
        }
    }

    private static void SubPFrom(uint[] z)
    {
        // Adds 1 at words 0 and 7 and subtracts 1 at words 3 and 6, rippling carries through words
        // 1–2 and 4–5 only when one arrives. The carry out of word 7 is dropped, so the result
        // wraps modulo 2^256. Callers use this as the step that takes primeWords off.
        long t = (long)z[0] + 1;
        z[0] = (uint)t;
        t >>= 32;

        if (t != 0)
        {
            t += (long)z[1];
            z[1] = (uint)t;
            t >>= 32;
            t += (long)z[2];
            z[2] = (uint)t;
            t >>= 32;
        }

        t += (long)z[3] - 1;
        z[3] = (uint)t;
        t >>= 32;

        if (t != 0)
        {
            t += (long)z[4];
            z[4] = (uint)t;
            t >>= 32;
            t += (long)z[5];
            z[5] = (uint)t;
            t >>= 32;
        }

        t += (long)z[6] - 1;
        z[6] = (uint)t;
        t >>= 32;
        t += (long)z[7] + 1;
        z[7] = (uint)t;
    }

    private static void AddPTo(uint[] z)
    {
        // Same word pattern with every sign flipped, used after SubtractMod borrows.
        long t = (long)z[0] - 1;
        z[0] = (uint)t;
        t >>= 32;

        if (t != 0)
        {
            t += (long)z[1];
            z[1] = (uint)t;
            t >>= 32;
            t += (long)z[2];
            z[2] = (uint)t;
            t >>= 32;
        }

        t += (long)z[3] + 1;
        z[3] = (uint)t;
        t >>= 32;

        if (t != 0)
        {
            t += (long)z[4];
            z[4] = (uint)t;
            t >>= 32;
            t += (long)z[5];
            z[5] = (uint)t;
            t >>= 32;
        }

        t += (long)z[6] + 1;
        z[6] = (uint)t;
        t >>= 32;
        t += (long)z[7] - 1;
        z[7] = (uint)t;
    }
}
