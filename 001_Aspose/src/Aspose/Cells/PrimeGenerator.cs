/*
 * Builds a key made of a prime, an order and a generator, together with the seed pair used to make
 * them. Configure must first set the key size, generator type and random source. Generate picks an
 * int or long path from generatorType. By key size it then calls GeneratePrime at 512 bits, or
 * GeneratePrimePair for 1024, which chains two GeneratePrime calls through the sequence value each
 * returns. GeneratePrime starts from a fixed hexadecimal value and builds levels of growing bit
 * length, stepping a sequence from the seed with a multiplier and the constant as increment.
 * Results come back through the caller's two-slot array, and ComputeGenerator then draws random
 * candidates against the prime and order.
 */
using System;
using Org.BouncyCastle.Math;

namespace Aspose.Cells
{

    internal sealed class PrimeGenerator
    {
        /// <summary>
        /// Only 512 and 1024 are accepted; Generate throws for any other value.
        /// </summary>
        private int keySize;
        /// <summary>
        /// The value 1 selects the int-seeded path in Generate; every other value, including the
        /// default 0, selects the long-seeded path.
        /// </summary>
        private int generatorType;
        /// <summary>
        /// Source of every seed, constant and generator candidate; every Generate path draws from
        /// it first, so Configure must run before Generate.
        /// </summary>
        private RandomSource3 random;

        public PrimeGenerator()
        {
        }

        public void Configure(int keySize, int generatorType, RandomSource3 random)
        {
            this.keySize = keySize;
            this.generatorType = generatorType;
            this.random = random;
        }

        /// <summary>
        /// Fills result[0] and result[1] with the two lowest levels of a chain of values and
        /// returns the last sequence value through cjli, which GeneratePrimePair reuses as the next
        /// seed. Levels are built from the smallest bit length up to bitLength, each from the level
        /// just finished.
        /// </summary>
        private int GeneratePrime(int seed, int constant, BigInteger[] result, int bitLength)
        {
            // Seeds outside 0 to 65536 are redrawn until one falls in range; this changes only the
            // local copy, so Generate still records the value it drew.
            while (seed < 0 || seed > 65536)
            {
                seed = random.NextRawInt() / 32768;
            }

            // For non-negative values constant / 2 == 0 holds only for 0 and 1, so those are
            // redrawn along with anything above 65536.
            while (constant < 0 || constant > 65536 || constant / 2 == 0)
            {
                constant = random.NextRawInt() / 32768 + 1;
            }

            BigInteger increment = BigInteger.cjla(constant);
            BigInteger multiplier = BigInteger.cjla(19381);
            BigInteger[] sequence = new BigInteger[] { BigInteger.cjla(seed) };
            // bitLengths[0] is the requested size; the loop appends halves until one drops under
            // 17. For 512 that gives 512, 256, 128, 64, 32, 16 and lastIndex 5; for 256 it ends at
            // 16 with lastIndex 4.
            int[] bitLengths = new int[] { bitLength };
            int lastIndex = 0;
            int step = 0;
            while (bitLengths[step] >= 17)
            {
                // The two copies together grow bitLengths by one slot and keep its values; the new
                // slot then gets half the previous length, rounded down.
                int[] grown = new int[bitLengths.Length + 1];
                Array.Copy(bitLengths, 0, grown, 0, bitLengths.Length);
                bitLengths = new int[grown.Length];
                Array.Copy(grown, 0, bitLengths, 0, grown.Length);
                bitLengths[step + 1] = bitLengths[step] / 2;
                lastIndex = step + 1;
                step++;
            }

            BigInteger[] primes = new BigInteger[lastIndex + 1];
            // The smallest level is not searched for; it starts from a fixed hexadecimal string
            // from the string table.
            primes[lastIndex] = new BigInteger(StringTable.xjd(-301795646), 16);
            // index walks from lastIndex - 1 down to 0, so each level is built from primes[index +
            // 1]. If bitLength is under 17, lastIndex is 0, this loop never runs and result is
            // left untouched.
            int index = lastIndex - 1;
            int level = 0;
            while (level < lastIndex)
            {
                // Each block stands for 16 bits, so 32 bits give 2 blocks and 512 bits give 32.
                int blocks = bitLengths[index] / 16;
                bool found = false;
                while (!found)
                {
                    // The array is regrown to blocks + 1 slots and keeps sequence[0]. Bit lengths
                    // only grow as index falls, so the old array always fits in the new one.
                    BigInteger[] previous = new BigInteger[sequence.Length];
                    Array.Copy(sequence, 0, previous, 0, sequence.Length);
                    sequence = new BigInteger[blocks + 1];
                    Array.Copy(previous, 0, sequence, 0, previous.Length);
                    for (int j = 0; j < blocks; j++)
                    {
                        // Each entry is derived from the one before it using multiplier, increment
                        // and cjkd.cjll(16), so the whole chain depends only on the seed and the
                        // constant.
                        sequence[j + 1] = sequence[j].cjln(multiplier).cjky(increment).cjlc(BigInteger.cjkd.cjll(16));
                    }

                    BigInteger combined = BigInteger.cjkb;
                    for (int j = 0; j < blocks; j++)
                    {
                        // Blocks 0 to blocks - 1 are folded into combined, each with its own 16 *
                        // j argument; the last entry, sequence[blocks], is left out and carried
                        // forward instead.
                        combined = combined.cjky(sequence[j].cjli(16 * j));
                    }

                    // Carrying the last value into slot 0 lets the next attempt or level continue
                    // the same chain instead of restarting from the seed.
                    sequence[0] = sequence[blocks];
                    // factor is derived from this level's bit length, the previous level's value
                    // primes[index + 1] and combined, so each retry of the outer loop starts from
                    // a new point.
                    BigInteger factor = BigInteger.cjkc.cjli(bitLengths[index] - 1).cjle(primes[index + 1]).cjky(combined.cjli(bitLengths[index] - 1).cjle(primes[index + 1].cjli(16 * blocks)));
                    // When cjlh(0) is true, factor is adjusted once with cjkc before the search
                    // begins.
                    if (factor.cjlh(0))
                    {
                        factor = factor.cjky(BigInteger.cjkc);
                    }

                    // Steps factor forward by cjkd. Each step forms a candidate from factor and
                    // primes[index + 1] and keeps it only if both cjla checks pass.
                    while (true)
                    {
                        BigInteger product = factor.cjln(primes[index + 1]);
                        // A product longer than this level's bit length ends the walk, and the
                        // outer loop draws fresh blocks from the chain to try again.
                        if (product.cjlc() > bitLengths[index])
                        {
                            break;
                        }

                        // primes[index] is overwritten on every step; only the value present when
                        // found becomes true is kept as the level's result.
                        primes[index] = product.cjky(BigInteger.cjkc);
                        // Both checks call cjla with primes[index] as the last argument: the first
                        // must give cjkc, the second must not.
                        if (BigInteger.cjkd.cjla(product, primes[index]).CompareTo(BigInteger.cjkc) == 0 && BigInteger.cjkd.cjla(factor, primes[index]).CompareTo(BigInteger.cjkc) != 0)
                        {
                            found = true;
                            break;
                        }

                        factor = factor.cjky(BigInteger.cjkd);
                    }
                }

                // After level 0 is filled, index becomes -1, so primes[0] (bitLength) and
                // primes[1] (half of it) are handed back.
                index--;
                if (index < 0)
                {
                    result[0] = primes[0];
                    result[1] = primes[1];
                    return sequence[0].cjli();
                }

                level++;
            }

            // Reached only when lastIndex is 0.
            return sequence[0].cjli();
        }

        /// <summary>
        /// Same chain as the int overload, but with 32-bit blocks, multiplier 97781173, seeds and
        /// constants up to 4294967296, and halving that stops under 33. For 512 bits the lengths
        /// are 512, 256, 128, 64, 32, so lastIndex is 4. The result is returned through cjlk.
        /// </summary>
        private long GeneratePrime(long seed, long constant, BigInteger[] result, int bitLength)
        {
            while (seed < 0L || seed > 4294967296L)
            {
                // The multiply is done in long, so doubling the drawn int cannot overflow.
                seed = random.NextRawInt() * 2L;
            }

            while (constant < 0L || constant > 4294967296L || constant / 2L == 0L)
            {
                // Redrawn constants are NextRawInt() * 2L + 1L and so always odd; 0 and 1 are
                // still rejected by the / 2 test.
                constant = random.NextRawInt() * 2L + 1L;
            }

            BigInteger increment = BigInteger.cjky(constant);
            BigInteger multiplier = BigInteger.cjla(97781173);
            BigInteger[] sequence = new BigInteger[] { BigInteger.cjky(seed) };
            int[] bitLengths = new int[] { bitLength };
            int lastIndex = 0;
            int step = 0;
            while (bitLengths[step] >= 33)
            {
                int[] grown = new int[bitLengths.Length + 1];
                Array.Copy(bitLengths, 0, grown, 0, bitLengths.Length);
                bitLengths = new int[grown.Length];
                Array.Copy(grown, 0, bitLengths, 0, grown.Length);
                bitLengths[step + 1] = bitLengths[step] / 2;
                lastIndex = step + 1;
                step++;
            }

            BigInteger[] primes = new BigInteger[lastIndex + 1];
            primes[lastIndex] = new BigInteger(StringTable.xjd(-301795777), 16);
            int index = lastIndex - 1;
            int level = 0;
            while (level < lastIndex)
            {
                // 32 bits per block here, so 512 bits give 16 blocks.
                int blocks = bitLengths[index] / 32;
                bool found = false;
                while (!found)
                {
                    BigInteger[] previous = new BigInteger[sequence.Length];
                    Array.Copy(sequence, 0, previous, 0, sequence.Length);
                    sequence = new BigInteger[blocks + 1];
                    Array.Copy(previous, 0, sequence, 0, previous.Length);
                    for (int j = 0; j < blocks; j++)
                    {
                        sequence[j + 1] = sequence[j].cjln(multiplier).cjky(increment).cjlc(BigInteger.cjkd.cjll(32));
                    }

                    BigInteger combined = BigInteger.cjkb;
                    for (int j = 0; j < blocks; j++)
                    {
                        combined = combined.cjky(sequence[j].cjli(32 * j));
                    }

                    sequence[0] = sequence[blocks];
                    BigInteger factor = BigInteger.cjkc.cjli(bitLengths[index] - 1).cjle(primes[index + 1]).cjky(combined.cjli(bitLengths[index] - 1).cjle(primes[index + 1].cjli(32 * blocks)));
                    if (factor.cjlh(0))
                    {
                        factor = factor.cjky(BigInteger.cjkc);
                    }

                    while (true)
                    {
                        BigInteger product = factor.cjln(primes[index + 1]);
                        if (product.cjlc() > bitLengths[index])
                        {
                            break;
                        }

                        primes[index] = product.cjky(BigInteger.cjkc);
                        if (BigInteger.cjkd.cjla(product, primes[index]).CompareTo(BigInteger.cjkc) == 0 && BigInteger.cjkd.cjla(factor, primes[index]).CompareTo(BigInteger.cjkc) != 0)
                        {
                            found = true;
                            break;
                        }

                        factor = factor.cjky(BigInteger.cjkd);
                    }
                }

                index--;
                if (index < 0)
                {
                    result[0] = primes[0];
                    result[1] = primes[1];
                    return sequence[0].cjlk();
                }

                level++;
            }

            return sequence[0].cjlk();
        }

        /// <summary>
        /// Builds a 1024-bit value from two GeneratePrime results: the one from the 256 call, kept
        /// as smallPrime, and the one from the 512 call. result[0] receives the 1024-bit candidate
        /// and result[1] receives smallPrime.
        /// </summary>
        private void GeneratePrimePair(int seed, int constant, BigInteger[] result)
        {
            // Same range checks as GeneratePrime; the checked seed and constant are then passed on
            // to it.
            while (seed < 0 || seed > 65536)
            {
                seed = random.NextRawInt() / 32768;
            }

            while (constant < 0 || constant > 65536 || constant / 2 == 0)
            {
                constant = random.NextRawInt() / 32768 + 1;
            }

            BigInteger increment = BigInteger.cjla(constant);
            BigInteger multiplier = BigInteger.cjla(19381);
            BigInteger[] primes = new BigInteger[2];
            // The returned sequence value seeds the 512 call, so both runs and the search below
            // form one continuous chain.
            int nextSeed = GeneratePrime(seed, constant, primes, 256);
            BigInteger smallPrime = primes[0];
            nextSeed = GeneratePrime(nextSeed, constant, primes, 512);
            BigInteger largePrime = primes[0];
            // 64 blocks of 16 bits cover the 1024-bit target; slot 64 carries the chain between
            // attempts.
            BigInteger[] sequence = new BigInteger[65];
            sequence[0] = BigInteger.cjla(nextSeed);
            BigInteger product = smallPrime.cjln(largePrime);
            while (true)
            {
                for (int i = 0; i < 64; i++)
                {
                    sequence[i + 1] = sequence[i].cjln(multiplier).cjky(increment).cjlc(BigInteger.cjkd.cjll(16));
                }

                BigInteger combined = BigInteger.cjkb;
                for (int j = 0; j < 64; j++)
                {
                    combined = combined.cjky(sequence[j].cjli(16 * j));
                }

                sequence[0] = sequence[64];
                // Same formula as a GeneratePrime level, with fixed sizes 1023 and 1024 and
                // product in place of the previous level.
                BigInteger factor = BigInteger.cjkc.cjli(1023).cjle(product).cjky(combined.cjli(1023).cjle(product.cjli(1024)));
                if (factor.cjlh(0))
                {
                    factor = factor.cjky(BigInteger.cjkc);
                }

                while (true)
                {
                    BigInteger candidateBase = product.cjln(factor);
                    // Candidates must stay within 1024 by cjlc; once past it, a fresh combined
                    // value is drawn.
                    if (candidateBase.cjlc() > 1024)
                    {
                        break;
                    }

                    BigInteger candidate = candidateBase.cjky(BigInteger.cjkc);
                    // The second check uses smallPrime combined with factor, not product, so it
                    // depends on the 256-call value alone.
                    if (BigInteger.cjkd.cjla(candidateBase, candidate).CompareTo(BigInteger.cjkc) == 0 && BigInteger.cjkd.cjla(smallPrime.cjln(factor), candidate).CompareTo(BigInteger.cjkc) != 0)
                    {
                        result[0] = candidate;
                        result[1] = smallPrime;
                        return;
                    }

                    factor = factor.cjky(BigInteger.cjkd);
                }
            }
        }

        /// <summary>
        /// Long-seeded version with 32 blocks of 32 bits and multiplier 97781173; the flow matches
        /// the int overload.
        /// </summary>
        private void GeneratePrimePair(long seed, long constant, BigInteger[] result)
        {
            while (seed < 0L || seed > 4294967296L)
            {
                seed = random.NextRawInt() * 2L;
            }

            while (constant < 0L || constant > 4294967296L || constant / 2L == 0L)
            {
                constant = random.NextRawInt() * 2L + 1L;
            }

            BigInteger increment = BigInteger.cjky(constant);
            BigInteger multiplier = BigInteger.cjla(97781173);
            BigInteger[] primes = new BigInteger[2];
            long nextSeed = GeneratePrime(seed, constant, primes, 256);
            BigInteger smallPrime = primes[0];
            nextSeed = GeneratePrime(nextSeed, constant, primes, 512);
            BigInteger largePrime = primes[0];
            BigInteger[] sequence = new BigInteger[33];
            sequence[0] = BigInteger.cjky(nextSeed);
            BigInteger product = smallPrime.cjln(largePrime);
            while (true)
            {
                for (int i = 0; i < 32; i++)
                {
                    sequence[i + 1] = sequence[i].cjln(multiplier).cjky(increment).cjlc(BigInteger.cjkd.cjll(32));
                }

                BigInteger combined = BigInteger.cjkb;
                for (int j = 0; j < 32; j++)
                {
                    combined = combined.cjky(sequence[j].cjli(32 * j));
                }

                sequence[0] = sequence[32];
                BigInteger factor = BigInteger.cjkc.cjli(1023).cjle(product).cjky(combined.cjli(1023).cjle(product.cjli(1024)));
                if (factor.cjlh(0))
                {
                    factor = factor.cjky(BigInteger.cjkc);
                }

                while (true)
                {
                    BigInteger candidateBase = product.cjln(factor);
                    if (candidateBase.cjlc() > 1024)
                    {
                        break;
                    }

                    BigInteger candidate = candidateBase.cjky(BigInteger.cjkc);
                    if (BigInteger.cjkd.cjla(candidateBase, candidate).CompareTo(BigInteger.cjkc) == 0 && BigInteger.cjkd.cjla(smallPrime.cjln(factor), candidate).CompareTo(BigInteger.cjkc) != 0)
                    {
                        result[0] = candidate;
                        result[1] = smallPrime;
                        return;
                    }

                    factor = factor.cjky(BigInteger.cjkd);
                }
            }
        }

        /// <summary>
        /// Draws random candidates of the prime's bit length until one lies strictly between cjkc
        /// and primeMinusOne and its cjla with exponent and prime differs from cjkc; that result is
        /// returned. exponent is primeMinusOne passed through cjle with order.
        /// </summary>
        private BigInteger ComputeGenerator(BigInteger prime, BigInteger order)
        {
            BigInteger primeMinusOne = prime.cjlp(BigInteger.cjkc);
            BigInteger exponent = primeMinusOne.cjle(order);
            BigInteger generator;
            while (true)
            {
                BigInteger candidate = new BigInteger(prime.cjlc(), random);
                // Candidates at or below cjkc, and those not below primeMinusOne, are simply
                // redrawn.
                if (candidate.CompareTo(BigInteger.cjkc) <= 0)
                {
                    continue;
                }

                if (candidate.CompareTo(primeMinusOne) < 0)
                {
                    generator = candidate.cjla(exponent, prime);
                    if (generator.CompareTo(BigInteger.cjkc) != 0)
                    {
                        break;
                    }
                }
            }

            return generator;
        }

        /// <summary>
        /// Draws a seed and a constant, fills primes through the routine for the key size, and
        /// returns them with the generator. The SeedPair holds the values as drawn, not the
        /// range-checked copies the helpers may use.
        /// </summary>
        public ResolvedKey Generate()
        {
            BigInteger[] primes = new BigInteger[2];
            BigInteger order = null;
            BigInteger prime = null;
            BigInteger generator = null;
            // Only 1 takes the int path; every other value falls through to the long path.
            if (generatorType == 1)
            {
                int seed = random.NextRawInt();
                int constant = random.NextRawInt();
                switch (keySize)
                {
                    case 512:
                        // The returned sequence value is ignored; only primes is needed here.
                        GeneratePrime(seed, constant, primes, 512);
                        break;
                    case 1024:
                        GeneratePrimePair(seed, constant, primes);
                        break;
                    default:
                        // Other sizes fail before any key is built. This path throws
                        // ArgumentException, while the long path below throws
                        // InvalidOperationException with the same message.
                        throw new System.ArgumentException(StringTable.xjd(-301795800));
                }

                // Slot 0 is used as the prime, and slot 1, from the smaller level, as the order
                // paired with it.
                prime = primes[0];
                order = primes[1];
                generator = ComputeGenerator(prime, order);
                return new ResolvedKey(prime, order, generator, new SeedPair(seed, constant));
            }

            long longSeed = random.NextRawLong();
            long longConstant = random.NextRawLong();
            switch (keySize)
            {
                case 512:
                    GeneratePrime(longSeed, longConstant, primes, 512);
                    break;
                case 1024:
                    GeneratePrimePair(longSeed, longConstant, primes);
                    break;
                default:
                    throw new System.InvalidOperationException(StringTable.xjd(-301795800));
            }

            prime = primes[0];
            order = primes[1];
            generator = ComputeGenerator(prime, order);
            return new ResolvedKey(prime, order, generator, new SeedPair(longSeed, longConstant));
        }
    }
}
