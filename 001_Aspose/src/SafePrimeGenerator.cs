/*
 * Searches random numbers of an exact bit length for a prime p whose half, (p-1)/2, is also
 * probably prime, and returns both. Each random start is first fixed to set residues. It is then
 * stepped through a small-prime sieve, a base-2 Fermat test on p, a probabilistic test on the half
 * and a NAF weight check. A sieve hit moves on to the next step, while any other failure draws
 * fresh random bytes.
 */
using System;

using Org.BouncyCastle.Math;

/// <summary>
/// Generates pairs of a prime and half of it that is also probably prime.
/// </summary>
internal sealed class SafePrimeGenerator
{
    public SafePrimeGenerator()
    {
    }

    private static readonly BigInteger FermatBase = BigInteger.Two;
    private static readonly BigInteger Step = BigInteger.ValueOf(12);
    private static readonly BigInteger LargeStep = BigInteger.ValueOf(24);

    private static readonly int[][] PrimeLists = BigInteger.PrimeLists;

    private static readonly int[] PrimeProducts = BigInteger.PrimeProducts;
    private static readonly BigInteger[] PrimeProductValues = System.Array.ConvertAll<int, BigInteger>(PrimeProducts, BigInteger.ValueOf);

    internal static BigInteger[] GenerateSafePrimePair(int bits, int certainty, RandomSource3 random, bool sevenModEight)
    {
        if (bits < 64)
        {
            throw new ArgumentException("bits must be >= 64");
        }

        // Low bits 3 give p ≡ 3 mod 4, and low bits 7 give p ≡ 7 mod 8. Steps of 12 or 24 keep
        // those residues and the residue mod 3.
        int lowBits = 3;
        int multiplier = 4;
        BigInteger step = Step;

        if (sevenModEight)
        {
            lowBits = 7;
            multiplier = -8;
            step = LargeStep;
        }

        int minWeight = bits >> 2;

        int byteCount = ( bits + 7 ) / 8;
        int excessBits = byteCount * 8 - bits;

        byte[] encoding = new byte[byteCount];

        BigInteger candidate;
        for (; ; )
        {
            random.NextBytes(encoding);

            // Clears the excess high bits and sets the top allowed bit. For example, bits 70 gives
            // 9 bytes with 2 excess bits, so the first byte is masked with 0x3F and 0x20 is set.
            encoding[0] = (byte)(encoding[0] & (0xFF >> excessBits) | (0x80 >> excessBits));
            encoding[encoding.Length - 1] |= (byte)lowBits;

            candidate = new BigInteger(1, encoding);

            // Forces p ≡ 2 mod 3, so neither p nor its half is a multiple of 3. Both 4 and -8 are
            // ≡ 1 mod 3; for example, residue 0 with multiplier 4 adds 8.
            int residue = candidate.Mod(BigInteger.Three).IntValue();
            if (residue != 2)
            {
                candidate = candidate.Add(BigInteger.ValueOf(( 2 - residue ) * multiplier));
            }

            int count = 0;
            while (++count <= 256 && candidate.BitLength() == bits)
            {
                if (HasSmallFactor(candidate))
                {
                    candidate = candidate.Add(step);
                    continue;
                }

                if (!FermatBase.ModPow(candidate, candidate).Equals(FermatBase))
                {
                    break;
                }

                BigInteger half = candidate.ShiftRight(1);
                if (!half.IsProbablePrime(certainty, random, true))
                {
                    break;
                }

                if (BigIntegerUtil.GetNafWeight(candidate) < minWeight)
                {
                    break;
                }

                return new BigInteger[]{ candidate, half };
            }
        }
    }

    private static bool HasSmallFactor(BigInteger candidate)
    {

        for (int i = 0; i < PrimeLists.Length; ++i)
        {
            int remainder = candidate.Remainder(PrimeProductValues[i]).IntValue();
            foreach (int prime in PrimeLists[i]) {
                // A remainder of 0 means the prime divides the candidate, and 1 means it divides
                // the candidate minus one, so for an odd prime it also divides the half.
                if (remainder % prime < 2)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
