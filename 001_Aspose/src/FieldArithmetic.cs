/*
 * Performs arithmetic on 384-bit values held as twelve 32-bit words, lowest word first, modulo the
 * value in primeWords. Add, AddOne, Twice and Subtract apply the plain word operation and then one
 * AddPrimeInverse or SubtractPrimeInverse step when the result overflows or fails the range check.
 * Multiply and Square form a 24-word product through ModularMath and fold it back with ReduceWide,
 * which passes its leftover word to Reduce32. AddExt and SubtractExt work on unreduced 24-word
 * values against the extended tables. The only shared state is the three static tables, which the
 * static constructor fills.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class FieldArithmetic
{
    /// <summary>
    /// Twelve words, lowest first, as the carry chains below show; its lowest word is all ones, so
    /// it is odd.
    /// </summary>
    internal static readonly uint[] primeWords;
    /// <summary>
    /// Twenty-four-word and seventeen-word tables, read only by AddExt and SubtractExt on
    /// double-width values.
    /// </summary>
    private static readonly uint[] extPrimeWords;
    private static readonly uint[] extPrimeInverseWords;

    public static void Add(uint[] x, uint[] y, uint[] z)
    {
        // Either a nonzero return from the 12-word add, or a top word of all ones followed by a
        // passing check against primeWords, triggers a single AddPrimeInverse correction.
        if (BinaryArrayEncoder.avrm(12, x, y, z) != 0 || (z[11] == uint.MaxValue && BinaryArrayEncoder.avrv(12, z, FieldArithmetic.primeWords)))
        {
            FieldArithmetic.AddPrimeInverse(z);
        }
    }

    public static void AddExt(uint[] xx, uint[] yy, uint[] zz)
    {
        if (BinaryArrayEncoder.avrm(24, xx, yy, zz) != 0 || (zz[23] == uint.MaxValue && BinaryArrayEncoder.avrv(24, zz, FieldArithmetic.extPrimeWords)))
        {
            // The correction works on the low 17 words with extPrimeInverseWords, and a nonzero
            // return from that leads to a follow-up over all 24 words starting at word 17.
            if (BinaryArrayEncoder.avrm(FieldArithmetic.extPrimeInverseWords.Length, FieldArithmetic.extPrimeInverseWords, zz) != 0)
            {
                BinaryArrayEncoder.avrq(24, zz, FieldArithmetic.extPrimeInverseWords.Length);
            }
        }
    }

    public static void AddOne(uint[] x, uint[] z)
    {
        // Uses the same overflow-or-range correction as Add, applied after the single-operand
        // step.
        if (BinaryArrayEncoder.avrp(12, x, z) != 0 || (z[11] == uint.MaxValue && BinaryArrayEncoder.avrv(12, z, FieldArithmetic.primeWords)))
        {
            FieldArithmetic.AddPrimeInverse(z);
        }
    }

    public static uint[] FromBigInteger(BigInteger x)
    {
        // 384 bits fill exactly twelve 32-bit words; if the top word is all ones and the check
        // against primeWords passes, avry is called once with primeWords and z before return.
        uint[] z = BinaryArrayEncoder.avrm(384, x);
        if (z[11] == uint.MaxValue && BinaryArrayEncoder.avrv(12, z, FieldArithmetic.primeWords))
        {
            BinaryArrayEncoder.avry(12, FieldArithmetic.primeWords, z);
        }
        return z;
    }

    public static void Half(uint[] x, uint[] z)
    {
        // An even x goes straight to the shift. An odd x first has primeWords added, and since
        // primeWords is odd the sum is even; the carry out of that add is handed to avrn along
        // with z.
        if ((x[0] & (ulong)1) == 0)
        {
            BinaryArrayEncoder.avrm(12, x, 0u, z);
            return;
        }
        uint carry = BinaryArrayEncoder.avrm(12, x, FieldArithmetic.primeWords, z);
        BinaryArrayEncoder.avrn(12, z, carry);
    }

    public static void Invert(uint[] x, uint[] z)
    {
        // Delegates entirely to FieldSubtractor, passing primeWords as the modulus.
        FieldSubtractor.amqj(FieldArithmetic.primeWords, x, z);
    }

    /// <summary>
    /// Returns a nonzero int when x is zero, which is how Negate and RandomNonZero read it.
    /// </summary>
    public static int IsZero(uint[] x)
    {
        return (int)BinaryArrayEncoder.avrq(12, x);
    }

    public static void Multiply(uint[] x, uint[] y, uint[] z)
    {
        // A 12-by-12-word product needs 24 words. This overload allocates that buffer on every
        // call; the four-argument overload lets the caller reuse one.
        uint[] tt = BinaryArrayEncoder.avrm(24);
        ModularMath.Multiply(x, y, tt);
        FieldArithmetic.ReduceWide(tt, z);
    }

    public static void Multiply(uint[] x, uint[] y, uint[] z, uint[] tt)
    {
        ModularMath.Multiply(x, y, tt);
        FieldArithmetic.ReduceWide(tt, z);
    }

    public static void Negate(uint[] x, uint[] z)
    {
        if (FieldArithmetic.IsZero(x) != 0)
        {
            // For a zero input, primeWords minus itself is written, so the result is zero and not
            // a copy of primeWords.
            BinaryArrayEncoder.avrs(12, FieldArithmetic.primeWords, FieldArithmetic.primeWords, z);
            return;
        }
        BinaryArrayEncoder.avrs(12, FieldArithmetic.primeWords, x, z);
    }

    public static void Random(RandomSource3 random, uint[] z)
    {
        // 48 bytes give exactly twelve 32-bit words. The loop draws fresh bytes until the check of
        // z against primeWords returns nonzero, so out-of-range candidates are thrown away.
        byte[] bytes = new byte[48];
        do
        {
            random.NextBytes(bytes);
            ByteConverter2.bujl(bytes, 0, z, 0, 12);
        }
        while (BinaryArrayEncoder.avrs(12, z, FieldArithmetic.primeWords) == 0);
    }

    public static void RandomNonZero(RandomSource3 random, uint[] z)
    {
        // Keeps redrawing while IsZero reports zero, so z is never zero on return.
        do
        {
            FieldArithmetic.Random(random, z);
        }
        while (FieldArithmetic.IsZero(z) != 0);
    }

    /// <summary>
    /// Folds a 24-word product into 12 words. Words 16 to 23 are read into longs, combined with
    /// words 12 to 15 into the t terms, and then added to or subtracted from each low word in turn.
    /// </summary>
    public static void ReduceWide(uint[] xx, uint[] z)
    {
        long w16 = (long)xx[16];
        long w17 = (long)xx[17];
        long w18 = (long)xx[18];
        long w19 = (long)xx[19];
        long w20 = (long)xx[20];
        long w21 = (long)xx[21];
        long w22 = (long)xx[22];
        long w23 = (long)xx[23];
        long t0 = (long)xx[12] + w20 - 1L;
        long t1 = (long)xx[13] + w22;
        long t2 = (long)xx[14] + w22 + w23;
        long t3 = (long)xx[15] + w23;
        long t4 = w17 + w21;
        long t5 = w21 - w23;
        long t6 = w22 - w23;
        long t7 = t0 + t5;
        long carry = 0L;
        // Each term is cast to ulong, so a negative difference wraps, and the cast back to long
        // restores its signed value. The arithmetic right shift then moves a borrow, as well as a
        // carry, into the next word.
        carry += (long)((ulong)xx[0] + (ulong)t7);
        z[0] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[1] + (ulong)w23 - (ulong)t0 + (ulong)t1);
        z[1] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[2] - (ulong)w21 - (ulong)t1 + (ulong)t2);
        z[2] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[3] - (ulong)t2 + (ulong)t3 + (ulong)t7);
        z[3] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[4] + (ulong)w16 + (ulong)w21 + (ulong)t1 - (ulong)t3 + (ulong)t7);
        z[4] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[5] - (ulong)w16 + (ulong)t1 + (ulong)t2 + (ulong)t4);
        z[5] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[6] + (ulong)w18 - (ulong)w17 + (ulong)t2 + (ulong)t3);
        z[6] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[7] + (ulong)w16 + (ulong)w19 - (ulong)w18 + (ulong)t3);
        z[7] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[8] + (ulong)w16 + (ulong)w17 + (ulong)w20 - (ulong)w19);
        z[8] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[9] + (ulong)w18 - (ulong)w20 + (ulong)t4);
        z[9] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[10] + (ulong)w18 + (ulong)w19 - (ulong)t5 + (ulong)t6);
        z[10] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)xx[11] + (ulong)w19 + (ulong)w20 - (ulong)t6);
        z[11] = (uint)carry;
        carry >>= 32;
        // The leftover carry, raised by one, is a single word that Reduce32 folds back into z.
        carry += 1L;
        FieldArithmetic.Reduce32((uint)carry, z);
    }

    public static void Reduce32(uint x, uint[] z)
    {
        long carry = 0L;
        // x is folded in with the same word pattern as AddPrimeInverse, scaled by x: added at word
        // 0, subtracted at word 1, added at words 3 and 4, and word 2 changes only when a carry
        // reaches it. For x = 0 only the final range check runs.
        if (x != 0)
        {
            long value = (long)x;
            carry += (long)((ulong)z[0] + (ulong)value);
            z[0] = (uint)carry;
            carry >>= 32;
            carry += (long)((ulong)z[1] - (ulong)value);
            z[1] = (uint)carry;
            carry >>= 32;
            if (carry != 0)
            {
                carry += (long)((ulong)z[2]);
                z[2] = (uint)carry;
                carry >>= 32;
            }
            carry += (long)((ulong)z[3] + (ulong)value);
            z[3] = (uint)carry;
            carry >>= 32;
            carry += (long)((ulong)z[4] + (ulong)value);
            z[4] = (uint)carry;
            carry >>= 32;
        }
        // A carry still left after word 4 is pushed on from word 5. If that runs off the top, or
        // the top word is all ones and the primeWords check passes, one more AddPrimeInverse
        // follows.
        if ((carry != 0 && BinaryArrayEncoder.avrq(12, z, 5) != 0) || (z[11] == uint.MaxValue && BinaryArrayEncoder.avrv(12, z, FieldArithmetic.primeWords)))
        {
            FieldArithmetic.AddPrimeInverse(z);
        }
    }

    public static void Square(uint[] x, uint[] z)
    {
        uint[] tt = BinaryArrayEncoder.avrm(24);
        ModularMath.Square(x, tt);
        FieldArithmetic.ReduceWide(tt, z);
    }

    public static void Square(uint[] x, uint[] z, uint[] tt)
    {
        ModularMath.Square(x, tt);
        FieldArithmetic.ReduceWide(tt, z);
    }

    public static void SquareN(uint[] x, int n, uint[] z)
    {
        uint[] tt = BinaryArrayEncoder.avrm(24);
        ModularMath.Square(x, tt);
        FieldArithmetic.ReduceWide(tt, z);
        // n counts squarings, and the first one happens before the loop: n = 3 gives three
        // squarings (x to the 8th, reduced), and n of 0 or less still squares once.
        while (--n > 0)
        {
            ModularMath.Square(z, tt);
            FieldArithmetic.ReduceWide(tt, z);
        }
    }

    public static void SquareN(uint[] x, int n, uint[] z, uint[] tt)
    {
        ModularMath.Square(x, tt);
        FieldArithmetic.ReduceWide(tt, z);
        while (--n > 0)
        {
            ModularMath.Square(z, tt);
            FieldArithmetic.ReduceWide(tt, z);
        }
    }

    public static void Subtract(uint[] x, uint[] y, uint[] z)
    {
        // Only a nonzero return from the 12-word subtraction triggers SubtractPrimeInverse.
        if (BinaryArrayEncoder.avrs(12, x, y, z) != 0)
        {
            FieldArithmetic.SubtractPrimeInverse(z);
        }
    }

    public static void SubtractExt(uint[] xx, uint[] yy, uint[] zz)
    {
        // The follow-up over all 24 words from word 17 runs only when both the 24-word subtraction
        // and the step with extPrimeInverseWords on the low 17 words return nonzero.
        if (BinaryArrayEncoder.avrs(24, xx, yy, zz) != 0 && BinaryArrayEncoder.avry(FieldArithmetic.extPrimeInverseWords.Length, FieldArithmetic.extPrimeInverseWords, zz) != 0)
        {
            BinaryArrayEncoder.avrm(24, zz, FieldArithmetic.extPrimeInverseWords.Length);
        }
    }

    public static void Twice(uint[] x, uint[] z)
    {
        // Uses the same correction rule as Add, applied after the doubling step.
        if (BinaryArrayEncoder.avrn(12, x, 0u, z) != 0 || (z[11] == uint.MaxValue && BinaryArrayEncoder.avrv(12, z, FieldArithmetic.primeWords)))
        {
            FieldArithmetic.AddPrimeInverse(z);
        }
    }

    private static void AddPrimeInverse(uint[] z)
    {
        // Adds +1 at word 0, −1 at word 1 and +1 at words 3 and 4; word 2 gets only a carry. A
        // carry still left after word 4 is passed on from word 5 through avrq.
        long carry = (long)((ulong)z[0] + 1uL);
        z[0] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)z[1] - 1uL);
        z[1] = (uint)carry;
        carry >>= 32;
        if (carry != 0)
        {
            carry += (long)((ulong)z[2]);
            z[2] = (uint)carry;
            carry >>= 32;
        }
        carry += (long)((ulong)z[3] + 1uL);
        z[3] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)z[4] + 1uL);
        z[4] = (uint)carry;
        carry >>= 32;
        if (carry != 0)
        {
            BinaryArrayEncoder.avrq(12, z, 5);
        }
    }

    private static void SubtractPrimeInverse(uint[] z)
    {
        // Mirrors AddPrimeInverse: −1 at word 0, +1 at word 1, −1 at words 3 and 4, and any
        // remaining borrow is passed on from word 5.
        long carry = (long)((ulong)z[0] - 1uL);
        z[0] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)z[1] + 1uL);
        z[1] = (uint)carry;
        carry >>= 32;
        if (carry != 0)
        {
            carry += (long)((ulong)z[2]);
            z[2] = (uint)carry;
            carry >>= 32;
        }
        carry += (long)((ulong)z[3] - 1uL);
        z[3] = (uint)carry;
        carry >>= 32;
        carry += (long)((ulong)z[4] - 1uL);
        z[4] = (uint)carry;
        carry >>= 32;
        if (carry != 0)
        {
            BinaryArrayEncoder.avrm(12, z, 5);
        }
    }

    static FieldArithmetic()
    {
        // Every table is stored lowest word first, matching the index order used by the carry
        // chains.
        FieldArithmetic.primeWords = new uint[12]
        {
            uint.MaxValue, 0, 0, uint.MaxValue, 4294967294u, uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue,
            uint.MaxValue, uint.MaxValue
        };
        FieldArithmetic.extPrimeWords = new uint[24]
        {
            1, 4294967294u, 0, 2, 0, 4294967294u, 0, 2, 1, 0,
            0, 0, 4294967294u, 1, 0, 4294967294u, 4294967293u, uint.MaxValue, uint.MaxValue, uint.MaxValue,
            uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue
        };
        FieldArithmetic.extPrimeInverseWords = new uint[17]
        {
            uint.MaxValue, 1, uint.MaxValue, 4294967293u, uint.MaxValue, 1, uint.MaxValue, 4294967293u, 4294967294u, uint.MaxValue,
            uint.MaxValue, uint.MaxValue, 1, 4294967294u, uint.MaxValue, 1, 2
        };
    }
}
