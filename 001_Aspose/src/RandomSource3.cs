/*
 * Wraps a pluggable byte generator as a System.Random, building every integer and double from raw
 * generator bytes. Static fields set up a shared master generator and a seeded instance. AutoSeed
 * mixes an incrementing tick-based counter and bytes from master into a new generator. Static
 * initializers run in textual order, so counter and master must stay declared before
 * seededInstance, whose construction calls AutoSeed. Create takes a digest name with a
 * four-character suffix and returns a digest-based instance.
 */
using System;
using System.Diagnostics;
using System.Threading;

internal class RandomSource3 : Random
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected readonly IRandomGenerator source;

    public RandomSource3()
        : this(CreateGenerator(StringTable.Get(-301380314), true))
    {
    }

    /// <summary>
    /// The base class gets a fixed seed of 0, but every overridden method draws from source
    /// instead.
    /// </summary>
    public RandomSource3(IRandomGenerator generator)
        : base(0)
    {
        source = generator;
    }

    public RandomSource3(IRandomGenerator generator, int seedLength)
        : base(0)
    {
        AutoSeed(generator, seedLength);
        source = generator;
    }

    /// <summary>
    /// Starts at the current UTC ticks and is incremented atomically, so concurrent AutoSeed calls
    /// each get a distinct value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static long counter = DateTime.UtcNow.Ticks;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly RandomSource3 master = new RandomSource3(new CryptoRandomGenerator());

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly RandomSource3 seededInstance = new RandomSource3(new CounterRandomGenerator(), 16);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly double DoubleScale = 1d / Convert.ToDouble(9007199254740992L);

    private static long NextCounterValue()
    {
        return Interlocked.Increment(ref counter);
    }

    /// <summary>
    /// Returns null when no digest is found for the name. When auto-seeding, the seed length is
    /// twice the value the digest's Position() returns.
    /// </summary>
    private static DigestRandomGenerator CreateGenerator(string digestName, bool autoSeed)
    {
        IByteStream digest = BinaryHelper.GetDigest(digestName);
        if (digest == null)
        {
            return null;
        }
        DigestRandomGenerator generator = new DigestRandomGenerator(digest);
        if (autoSeed)
        {
            AutoSeed(generator, 2 * digest.Position());
        }
        return generator;
    }

    public static byte[] FillBytes(RandomSource3 random, int length)
    {
        byte[] bytes = new byte[length];
        random.NextBytes(bytes);
        return bytes;
    }

    public static RandomSource3 Create(string algorithm)
    {
        return CreateFromPath(algorithm, true);
    }

    public static RandomSource3 CreateFromPath(string algorithm, bool autoSeed)
    {
        if (algorithm == null)
        {
            throw new ArgumentNullException(StringTable.Get(-301596829));
        }
        if (algorithm.EndsWith(StringTable.Get(-301596840), StringComparison.OrdinalIgnoreCase))
        {
            // The last four characters are dropped and the rest is used as the digest name. A
            // suffix that does not match, or a digest that is not found, ends in an
            // ArgumentException.
            DigestRandomGenerator generator = CreateGenerator(algorithm.Substring(0, algorithm.Length - 4), autoSeed);
            if (generator != null)
            {
                return new RandomSource3(generator);
            }
        }
        throw new ArgumentException(StringTable.Get(-301596843) + algorithm, StringTable.Get(-301597527));
    }

    public virtual byte[] GenerateBytes(int length)
    {
        // Bytes come from the shared master instance, not from this instance's source.
        return FillBytes(master, length);
    }

    public virtual void Seed(byte[] seed)
    {
        source.AddSeedMaterial(seed);
    }

    public virtual void Seed(long seed)
    {
        source.AddSeedMaterial(seed);
    }

    public override int Next()
    {
        return NextRawInt() & int.MaxValue;
    }

    public override int Next(int maxValue)
    {
        // maxValue 0 or 1 returns 0 without using any bytes; negative values throw.
        if (maxValue < 2)
        {
            if (maxValue < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.Get(-301597530), StringTable.Get(-301986183));
            }
            return 0;
        }
        int bits;
        if ((maxValue & (maxValue - 1)) == 0)
        {
            // For a power of two the top bits of a 31-bit value are used: with maxValue 8 and bits
            // 0x7FFFFFFF, (bits * 8) >> 31 is 7.
            bits = NextRawInt() & int.MaxValue;
            return (int)((long)bits * maxValue >> 31);
        }
        int result;
        do
        {
            bits = NextRawInt() & int.MaxValue;
            result = bits % maxValue;
        }
        while (bits - result + (maxValue - 1) < 0);
        return result;
    }

    public override int Next(int minValue, int maxValue)
    {
        if (maxValue <= minValue)
        {
            if (maxValue == minValue)
            {
                return minValue;
            }
            throw new ArgumentException(StringTable.Get(-301597549));
        }
        int range = maxValue - minValue;
        // When maxValue - minValue overflows, as for -2e9 to 2e9, raw 32-bit values are drawn
        // until one falls in the range.
        if (range > 0)
        {
            return minValue + Next(range);
        }
        int value;
        do
        {
            value = NextRawInt();
        }
        while (value < minValue || value >= maxValue);
        return value;
    }

    public override void NextBytes(byte[] buffer)
    {
        source.NextBytes(buffer);
    }

    public virtual void SeedRange(byte[] seed, int offset, int length)
    {
        source.AddSeedMaterial(seed, offset, length);
    }

    public override double NextDouble()
    {
        // The top 53 bits are scaled by 2^-53, giving a value from 0 up to but not including 1.
        return Convert.ToDouble((ulong)NextRawLong() >> 11) * DoubleScale;
    }

    public virtual int NextRawInt()
    {
        byte[] bytes = new byte[4];
        NextBytes(bytes);
        return (int)ByteConverter2.ReadUInt32(bytes);
    }

    public virtual long NextRawLong()
    {
        byte[] bytes = new byte[8];
        NextBytes(bytes);
        return (long)ByteConverter2.ReadUInt64(bytes);
    }

    private static void AutoSeed(IRandomGenerator generator, int seedLength)
    {
        // Each auto-seed mixes a fresh counter value and seedLength bytes from master into the
        // generator.
        generator.AddSeedMaterial(NextCounterValue());
        byte[] seed = new byte[seedLength];
        master.NextBytes(seed);
        generator.AddSeedMaterial(seed);
    }
}
