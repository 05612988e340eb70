/*
 * A random source that guards its operations with a lock on itself. Seeding calls go to the
 * optional seed source and are dropped when there is none. Output bytes come from the counter-mode
 * cipher, with predictionResistant passed to every Process call. TakeBytes reads from the cipher's
 * own random source.
 */
using System.Diagnostics;

internal sealed class SynchronizedRandom : RandomSource3
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool predictionResistant;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly RandomSource3 seedSource;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly CounterModeCipher2 cipher;

    internal SynchronizedRandom(RandomSource3 seedSource, CounterModeCipher2 cipher, bool predictionResistant) : base(null)
    {
        this.seedSource = seedSource;
        this.cipher = cipher;
        this.predictionResistant = predictionResistant;
    }

    public override void FillBytes(byte[] seed)
    {
        lock (this)
        {
            if (this.seedSource != null)
            {
                this.seedSource.FillBytes(seed);
            }
        }
    }

    public override void FillLong(long seed)
    {
        lock (this)
        {
            if (this.seedSource != null)
            {
                this.seedSource.FillLong(seed);
            }
        }
    }

    public override void NextBytes(byte[] buffer)
    {
        this.FillRange(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// A negative result from Process leads to one Reset and a second Process over the same range.
    /// </summary>
    public override void FillRange(byte[] buffer, int offset, int count)
    {
        lock (this)
        {
            if (this.cipher.Process(buffer, offset, count, this.predictionResistant) < 0)
            {
                this.cipher.Reset();
                this.cipher.Process(buffer, offset, count, this.predictionResistant);
            }
        }
    }

    /// <summary>
    /// Reads exactly count bytes through StreamHelper2, without taking the lock.
    /// </summary>
    public override byte[] TakeBytes(int count)
    {
        return StreamHelper2.ReadExactBytes(this.cipher.GetRandomSource(), count);
    }
}
