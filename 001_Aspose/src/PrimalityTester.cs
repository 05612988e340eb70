/*
 * Prime testing and seeded prime generation over BouncyCastle BigInteger values. The three testers
 * share the Miller-Rabin split of candidate minus one into 2^a times odd m: IsProbablePrime runs
 * random-base rounds through MillerRabinRound, IsStrongProbablePrime runs one round for a given
 * base, and TestProvablePrime runs an extended round that also tries to extract a factor with gcd.
 * GeneratePrime derives a prime of a requested bit length from a seed and a digest, tries hashed
 * candidates through IsPrime32 for lengths under 33, and recurses on about half the length for
 * larger ones. The seed is copied once on entry and then advanced in place as a big-endian counter
 * throughout the search.
 */
using System;
using Org.BouncyCastle.Math;

#nullable disable
internal static partial class PrimalityTester
{
    /// <summary>
    /// Largest prime tried by HasSmallFactor.
    /// </summary>
    public static readonly int LastSmallPrime = 211;

    /// <summary>
    /// Shared constants reused in the arithmetic below.
    /// </summary>
    private static readonly BigInteger One = BigInteger.One;

    private static readonly BigInteger Two = BigInteger.Two;

    private static readonly BigInteger Three = BigInteger.Three;

    /// <summary>
    /// Checks that the digest is non-null, the length is at least 2 and the seed is non-empty, then
    /// works on a copy of the seed, so the caller's array is not changed by the in-place
    /// increments. The result carries the prime, the advanced seed and a candidate counter.
    /// </summary>
    public static PrimeSearchResult GeneratePrime(IByteStream digest, int length, byte[] inputSeed)
    {
        if (digest == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301830669));
        }
        if (length < 2)
        {
            throw new ArgumentException(StringTable.GetString(-301830680), StringTable.GetString(-301830691));
        }
        if (inputSeed == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301830710));
        }
        if (inputSeed.Length == 0)
        {
            throw new ArgumentException(StringTable.GetString(-301965176), StringTable.GetString(-301830713));
        }
        return GeneratePrimeInternal(digest, length, ArrayCopier.Clone(inputSeed));
    }

    /// <summary>
    /// Candidates below 2 are rejected by CheckCandidate; bit length 2 means 2 or 3, reported
    /// prime, and any other even value is reported composite with factor 2. Each round picks a
    /// random base in [2, w-2]. A base sharing a factor with w returns that factor. Worked case
    /// w=21: w-1=20=2^2*5, so a=2, m=5; base 2 gives z=11, one squaring gives 16, the final
    /// squaring gives 4, so x=4 and gcd(3,21)=3 is returned as the factor.
    /// </summary>
    public static PrimeTestResult TestProvablePrime(BigInteger candidate, RandomSource3 random, int iterations)
    {
        CheckCandidate(candidate, StringTable.GetString(-301830852));
        if (random == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301830868));
        }
        if (iterations < 1)
        {
            throw new ArgumentException(StringTable.GetString(-301830887), StringTable.GetString(-301830897));
        }
        if (candidate.GetBitLength() == 2)
        {
            return PrimeTestResult.ProvablyPrime();
        }
        if (!candidate.TestBit(0))
        {
            return PrimeTestResult.ProvablyCompositeWithFactor(Two);
        }
        BigInteger w = candidate;
        BigInteger wSubOne = candidate.Subtract(One);
        BigInteger wSubTwo = candidate.Subtract(Two);
        // Splits w-1 as 2^a * m with m odd: a is the number of trailing zero bits, e.g. w-1=20
        // gives a=2, m=5.
        int a = wSubOne.GetLowestSetBit();
        BigInteger m = wSubOne.ShiftRight(a);
        for (int i = 0; i < iterations; i++)
        {
            BigInteger b = BigIntegerGenerator.RandomBelow(Two, wSubTwo, random);
            BigInteger g = b.Gcd(w);
            if (g.CompareTo(One) > 0)
            {
                return PrimeTestResult.ProvablyCompositeWithFactor(g);
            }
            BigInteger z = b.ModPow(m, w);
            if (z.Equals(One) || z.Equals(wSubOne))
            {
                continue;
            }
            // x keeps the last value seen before z reached 1, which feeds the gcd factor search if
            // the round fails.
            bool primeToDate = false;
            BigInteger x = z;
            for (int j = 1; j < a; j++)
            {
                z = z.Square().Mod(w);
                if (z.Equals(wSubOne))
                {
                    primeToDate = true;
                    break;
                }
                if (z.Equals(One))
                {
                    break;
                }
                x = z;
            }
            // The round failed: one more squaring updates x unless z is already 1, then gcd(x-1,
            // w) either yields a factor or the result reports composite without a factor.
            if (!primeToDate)
            {
                if (!z.Equals(One))
                {
                    x = z;
                    z = z.Square().Mod(w);
                    if (!z.Equals(One))
                    {
                        x = z;
                    }
                }
                g = x.Subtract(One).Gcd(w);
                if (g.CompareTo(One) > 0)
                {
                    return PrimeTestResult.ProvablyCompositeWithFactor(g);
                }
                return PrimeTestResult.ProvablyCompositeNotPrimePower();
            }
        }
        return PrimeTestResult.ProvablyPrime();
    }

    /// <summary>
    /// Returns HasSmallFactor directly, so true means the candidate is divisible by some prime up
    /// to 211; a candidate equal to one of those primes, such as 7, also gives true.
    /// </summary>
    public static bool PassesSmallPrimeSieve(BigInteger candidate)
    {
        CheckCandidate(candidate, StringTable.GetString(-301830852));
        return HasSmallFactor(candidate);
    }

    /// <summary>
    /// Applies the same candidate and iteration checks as TestProvablePrime, answers true for 2 and
    /// 3 and false for other even values, then returns false at the first failing random-base round
    /// and true once every round passes. With w=21 and base 2 the round sees 11 and then 16 and
    /// fails.
    /// </summary>
    public static bool IsProbablePrime(BigInteger candidate, RandomSource3 random, int iterations)
    {
        CheckCandidate(candidate, StringTable.GetString(-301830852));
        if (random == null)
        {
            throw new ArgumentException(StringTable.GetString(-301830908), StringTable.GetString(-301830801));
        }
        if (iterations < 1)
        {
            throw new ArgumentException(StringTable.GetString(-301830887), StringTable.GetString(-301830812));
        }
        if (candidate.GetBitLength() == 2)
        {
            return true;
        }
        if (!candidate.TestBit(0))
        {
            return false;
        }
        BigInteger w = candidate;
        BigInteger wSubOne = candidate.Subtract(One);
        BigInteger wSubTwo = candidate.Subtract(Two);
        int a = wSubOne.GetLowestSetBit();
        BigInteger m = wSubOne.ShiftRight(a);
        for (int i = 0; i < iterations; i++)
        {
            BigInteger b = BigIntegerGenerator.RandomBelow(Two, wSubTwo, random);
            if (!MillerRabinRound(w, wSubOne, m, a, b))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Runs a single round with the caller's base, which must be at least 2 and below candidate-1;
    /// 2 and 3 return true before any round is run.
    /// </summary>
    public static bool IsStrongProbablePrime(BigInteger candidate, BigInteger baseValue)
    {
        CheckCandidate(candidate, StringTable.GetString(-301830852));
        CheckCandidate(baseValue, StringTable.GetString(-301830831));
        if (baseValue.CompareTo(candidate.Subtract(One)) >= 0)
        {
            throw new ArgumentException(StringTable.GetString(-301830847), StringTable.GetString(-301833561));
        }
        if (candidate.GetBitLength() == 2)
        {
            return true;
        }
        BigInteger w = candidate;
        BigInteger wSubOne = candidate.Subtract(One);
        int a = wSubOne.GetLowestSetBit();
        BigInteger m = wSubOne.ShiftRight(a);
        return MillerRabinRound(w, wSubOne, m, a, baseValue);
    }

    /// <summary>
    /// Rejects null, zero, negative values and 1, since each of these has either a sign below 1 or
    /// a bit length below 2; the smallest accepted value is 2.
    /// </summary>
    private static void CheckCandidate(BigInteger value, string paramName)
    {
        if (value == null || value.GetSignValue() < 1 || value.GetBitLength() < 2)
        {
            throw new ArgumentException(StringTable.GetString(-301833572), paramName);
        }
    }

    /// <summary>
    /// Trial division without a BigInteger division per prime: each step reduces the candidate once
    /// modulo an int modulus and tests the small remainder against a group of primes. The result is
    /// correct only while every prime in a group divides that group's modulus, so that remainder %
    /// p equals candidate % p; any new prime must keep this rule.
    /// </summary>
    private static bool HasSmallFactor(BigInteger candidate)
    {
        int modulus = 223092870;
        int remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 2 == 0 || remainder % 3 == 0 || remainder % 5 == 0 || remainder % 7 == 0 || remainder % 11 == 0 || remainder % 13 == 0 || remainder % 17 == 0 || remainder % 19 == 0 || remainder % 23 == 0)
        {
            return true;
        }
        modulus = 58642669;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 29 == 0 || remainder % 31 == 0 || remainder % 37 == 0 || remainder % 41 == 0 || remainder % 43 == 0)
        {
            return true;
        }
        modulus = 600662303;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 47 == 0 || remainder % 53 == 0 || remainder % 59 == 0 || remainder % 61 == 0 || remainder % 67 == 0)
        {
            return true;
        }
        modulus = 33984931;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 71 == 0 || remainder % 73 == 0 || remainder % 79 == 0 || remainder % 83 == 0)
        {
            return true;
        }
        modulus = 89809099;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 89 == 0 || remainder % 97 == 0 || remainder % 101 == 0 || remainder % 103 == 0)
        {
            return true;
        }
        modulus = 167375713;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 107 == 0 || remainder % 109 == 0 || remainder % 113 == 0 || remainder % 127 == 0)
        {
            return true;
        }
        modulus = 371700317;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 131 == 0 || remainder % 137 == 0 || remainder % 139 == 0 || remainder % 149 == 0)
        {
            return true;
        }
        modulus = 645328247;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 151 == 0 || remainder % 157 == 0 || remainder % 163 == 0 || remainder % 167 == 0)
        {
            return true;
        }
        modulus = 1070560157;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 173 == 0 || remainder % 179 == 0 || remainder % 181 == 0 || remainder % 191 == 0)
        {
            return true;
        }
        modulus = 1596463769;
        remainder = candidate.Mod(BigInteger.ValueOf(modulus)).GetIntValue();
        if (remainder % 193 == 0 || remainder % 197 == 0 || remainder % 199 == 0 || remainder % 211 == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// One strong-base round. Worked case w=13: w-1=12=2^2*3, so a=2, m=3; base 2 gives z=8, one
    /// squaring gives 64 mod 13 = 12 = w-1, so the round passes. Reaching 1 before w-1 means w has
    /// a square root of 1 other than plus or minus 1, so the round fails.
    /// </summary>
    private static bool MillerRabinRound(BigInteger w, BigInteger wSubOne, BigInteger m, int a, BigInteger b)
    {
        BigInteger z = b.ModPow(m, w);
        if (z.Equals(One) || z.Equals(wSubOne))
        {
            return true;
        }
        for (int j = 1; j < a; j++)
        {
            z = z.Square().Mod(w);
            if (z.Equals(wSubOne))
            {
                return true;
            }
            if (z.Equals(One))
            {
                return false;
            }
        }
        return false;
    }

    private static PrimeSearchResult GeneratePrimeInternal(IByteStream digest, int length, byte[] primeSeed)
    {
        // digest.Position() is used here as the digest's output length in bytes; the buffer is at
        // least 4 bytes so a 32-bit word can always be read from its end, with the hash
        // right-aligned in it.
        int digestSize = digest.Position();
        int bufferLength = Math.Max(4, digestSize);
        if (length < 33)
        {
            int counter = 0;
            byte[] first = new byte[bufferLength];
            byte[] second = new byte[bufferLength];
            do
            {
                Hash(digest, primeSeed, first, bufferLength - digestSize);
                Increment(primeSeed, 1);
                Hash(digest, primeSeed, second, bufferLength - digestSize);
                Increment(primeSeed, 1);
                // Two consecutive hashes, with the seed advanced after each, are XOR'd over their
                // last four big-endian bytes. For length 5 the mask is 0x1F and bits 0x10 and 0x01
                // are forced, giving an odd candidate in [17, 31].
                uint candidate = ByteConverter2.ReadUInt32BigEndian(first, bufferLength - 4) ^ ByteConverter2.ReadUInt32BigEndian(second, bufferLength - 4);
                candidate &= uint.MaxValue >> (32 - length);
                candidate |= (1u << (length - 1)) | 1u;
                counter++;
                if (IsPrime32(candidate))
                {
                    return new PrimeSearchResult(BigInteger.ValueOf((long)candidate), primeSeed, counter);
                }
            }
            while (counter <= 4 * length);
            throw new InvalidOperationException(StringTable.GetString(-301833476));
        }
        // Recurses on (length+3)/2 bits, e.g. 64 gives 33, which gives 18, which is built
        // directly; the seed and counter carry on from the smaller prime.
        PrimeSearchResult previous = GeneratePrimeInternal(digest, (length + 3) / 2, primeSeed);
        BigInteger c0 = previous.GetPrime();
        primeSeed = previous.GetSeed();
        int primeGenCounter = previous.GetCounter();
        int outLength = 8 * digestSize;
        int iterations = (length - 1) / outLength;
        int oldCounter = primeGenCounter;
        // Makes x a length-bit number by reducing it modulo 2^(length-1) and setting the top bit.
        // Candidates then have the form c = 2t*c0 + 1, with tx2 holding 2t rounded up from x.
        BigInteger x = HashGen(digest, primeSeed, iterations + 1).Mod(One.ShiftLeft(length - 1)).SetBit(length - 1);
        BigInteger c0x2 = c0.ShiftLeft(1);
        BigInteger tx2 = x.Subtract(One).Divide(c0x2).Add(One).ShiftLeft(1);
        int dt = 0;
        BigInteger c = tx2.Multiply(c0).Add(One);
        while (true)
        {
            // A candidate longer than length bits restarts t from the bottom of the range
            // 2^(length-1).
            if (c.GetBitLength() > length)
            {
                tx2 = One.ShiftLeft(length - 1).Subtract(One).Divide(c0x2).Add(One).ShiftLeft(1);
                c = tx2.Multiply(c0).Add(One);
            }
            primeGenCounter++;
            // Candidates with a small factor skip the expensive test but still advance the seed by
            // iterations+1, the same amount as generating the base a would.
            if (HasSmallFactor(c))
            {
                Increment(primeSeed, iterations + 1);
            }
            else
            {
                // Base a lies in [2, c-2]. dt holds the steps of 2 taken since tx2 was last
                // updated and is folded in only here, where tx2 is needed for the exponentiation.
                BigInteger a = HashGen(digest, primeSeed, iterations + 1).Mod(c.Subtract(Three)).Add(Two);
                tx2 = tx2.Add(BigInteger.ValueOf(dt));
                dt = 0;
                BigInteger z = a.ModPow(tx2, c);
                // Accepts c when a^(2t) is not 1 modulo any factor of c and its c0-th power is 1
                // modulo c, which proves c prime given the prime c0.
                if (c.Gcd(z.Subtract(One)).Equals(One) && z.ModPow(c0, c).Equals(One))
                {
                    return new PrimeSearchResult(c, primeSeed, primeGenCounter);
                }
            }
            // The search budget is 4*length tries beyond the counter inherited from the smaller
            // prime.
            if (primeGenCounter >= 4 * length + oldCounter)
            {
                throw new InvalidOperationException(StringTable.GetString(-301833476));
            }
            dt += 2;
            c = c.Add(c0x2);
        }
    }

    /// <summary>
    /// Writes the whole input to the digest, then reads the hash result into output starting at
    /// outputOffset.
    /// </summary>
    private static void Hash(IByteStream digest, byte[] input, byte[] output, int outputOffset)
    {
        digest.WriteBytes(input, 0, input.Length);
        digest.ReadBytes(output, outputOffset);
    }

    /// <summary>
    /// Hashes seed, seed+1, and so on count times, placing the first hash in the last block and
    /// later hashes further toward the front, then reads the count*digestSize bytes as a
    /// non-negative big-endian integer. The seed ends advanced by count.
    /// </summary>
    private static BigInteger HashGen(IByteStream digest, byte[] seed, int count)
    {
        int digestSize = digest.Position();
        int offset = count * digestSize;
        byte[] buffer = new byte[offset];
        for (int i = 0; i < count; i++)
        {
            offset -= digestSize;
            Hash(digest, seed, buffer, offset);
            Increment(seed, 1);
        }
        return new BigInteger(1, buffer);
    }

    /// <summary>
    /// Adds amount to the array as an unsigned big-endian integer, carrying leftward: {0x00,0xFF}
    /// plus 1 gives {0x01,0x00}; a carry out of the first byte is dropped, so {0xFF,0xFF} plus 1
    /// gives {0x00,0x00}.
    /// </summary>
    private static void Increment(byte[] value, int amount)
    {
        int index = value.Length;
        while (amount > 0 && --index >= 0)
        {
            amount += value[index];
            value[index] = (byte)amount;
            amount >>= 8;
        }
    }

    /// <summary>
    /// Values below 32 are answered from a bit mask; larger values must have a remainder mod 30
    /// allowed by a second mask, then are trial-divided by numbers 30k+r for each r in offsets.
    /// Index starts at 1, so 1 itself is never a divisor.
    /// </summary>
    private static bool IsPrime32(uint value)
    {
        if (value < 32u)
        {
            return ((1 << (int)value) & 2693408940L) != 0L;
        }
        if (((1 << (int)(value % 30u)) & 2693408898L) == 0L)
        {
            return false;
        }
        uint[] offsets = new uint[8] { 1u, 7u, 11u, 13u, 17u, 19u, 23u, 29u };
        uint baseValue = 0u;
        int index = 1;
        while (true)
        {
            if (index >= offsets.Length)
            {
                baseValue += 30u;
                // The bound is checked only when moving to the next block of 30, so every divisor
                // in the current block is tried. The shift test stops before baseValue*baseValue
                // can overflow 32 bits; any uint value has a square root below 65536.
                if (baseValue >> 16 != 0u || baseValue * baseValue >= value)
                {
                    return true;
                }
                index = 0;
                continue;
            }
            uint divisor = baseValue + offsets[index];
            if (value % divisor == 0u)
            {
                return false;
            }
            index++;
        }
    }

    public sealed partial class PrimeTestResult
    {
        /// <summary>
        /// Set through the private constructor; results are obtained from static members such as
        /// ProvablyPrime and ProvablyCompositeWithFactor.
        /// </summary>
        private readonly bool provablePrime;

        private readonly BigInteger factor;

        private PrimeTestResult(bool provablePrime, BigInteger factor)
        {
            this.provablePrime = provablePrime;
            this.factor = factor;
        }
    }

    public sealed partial class PrimeSearchResult
    {
        private readonly BigInteger prime;

        private readonly byte[] primeSeed;

        private readonly int primeGenCounter;

        /// <summary>
        /// Stores the seed array reference as given; during generation this is the working array
        /// that has been advanced in place.
        /// </summary>
        internal PrimeSearchResult(BigInteger prime, byte[] primeSeed, int primeGenCounter)
        {
            this.prime = prime;
            this.primeSeed = primeSeed;
            this.primeGenCounter = primeGenCounter;
        }
    }
}
