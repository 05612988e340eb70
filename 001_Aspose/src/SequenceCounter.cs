/*
 * Hands out increasing sequence values under a lock on this instance. It also keeps the version,
 * cipher domain, channel, partition and replay window it was built with.
 */
using System;

internal sealed class SequenceCounter
{
    private readonly int version;

    private readonly RecordCipher domain;

    private readonly int channel;

    private readonly int partition;

    private readonly ReplayWindow usageTracker = new ReplayWindow();

    private long nextValue;

    /// <summary>
    /// Rejects a negative version and a null domain; the channel and partition lengths are stored
    /// without any check.
    /// </summary>
    internal SequenceCounter(int versionNumber, RecordCipher cipherDomain, int channelLength, int partitionLength)
    {
        if (versionNumber < 0)
        {
            throw new ArgumentException(StringTable.GetString(-301650886), StringTable.GetString(-301650897));
        }
        if (cipherDomain == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301650908));
        }
        version = versionNumber;
        domain = cipherDomain;
        channel = channelLength;
        partition = partitionLength;
    }

    internal long NextValue()
    {
        lock (this)
        {
            // 2^48 values, 0 through 2^48 - 1, can be issued; after that every call throws
            // ShortCodeException(80).
            if (nextValue >= 281474976710656L)
            {
                throw new ShortCodeException(80);
            }
            // Returns the current value and stores the next one: at 5 it returns 5 and leaves 6.
            long value = nextValue;
            nextValue = value + 1;
            return value;
        }
    }

    internal RecordCipher GetDomain()
    {
        return domain;
    }

    internal int GetVersion()
    {
        return version;
    }

    internal int GetChannel()
    {
        return channel;
    }

    internal int GetPartition()
    {
        return partition;
    }

    internal ReplayWindow GetUsageTracker()
    {
        return usageTracker;
    }

    internal long CurrentValue()
    {
        lock (this)
        {
            return nextValue;
        }
    }

    /// <summary>
    /// No bound is checked here, and a value of 2^48 or more makes the next NextValue call throw.
    /// </summary>
    internal void SetNextValue(long value)
    {
        lock (this)
        {
            nextValue = value;
        }
    }
}
