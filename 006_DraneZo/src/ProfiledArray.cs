/// <summary>
/// Array of ComponentBase3 slots with optional timing of reads and writes. When the flag passed at
/// construction is set, each indexer or TryGetItem access runs between a start and a stop call that
/// use a lazily created Stopwatch and bump a counter. PrintStatistics writes the counts, the total
/// seconds and the array length to the console. With profiling off, those hooks do nothing.
/// </summary>
internal sealed class ProfiledArray
{
    private readonly ComponentBase3[] items;
    private readonly bool profilingEnabled = false;
    private int readCount = 0;
    private int writeCount = 0;
    private System.Diagnostics.Stopwatch readTimer = null;
    private System.Diagnostics.Stopwatch writeTimer = null;
    internal ProfiledArray(int a, bool b = false)
    {
        // One slot more than requested, so a=10 gives 11 slots and index 10 is valid.
        items = new ComponentBase3[a + 1];
        profilingEnabled = b;
    }
    /// <summary>
    /// IndexerName sets the name that other .NET languages see for this indexer.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("DiagnosticRegistry")]
    public ComponentBase3 this[int a]
    {
        get
        {
            StartRead();
            ComponentBase3 b = items[a];
            StopRead();
            return b;
        }
        set
        {
            StartWrite();
            items[a] = value;
            StopWrite();
        }
    }
    /// <summary>
    /// Returns false for an empty slot. An index outside 0..a throws just as the indexer does.
    /// </summary>
    public bool TryGetItem(int a, out ComponentBase3 b)
    {
        StartRead();
        b = items[a];
        StopRead();
        return b != null;
    }
    private void StartRead()
    {
        if (!profilingEnabled)
        {
        }
        else
        {
            // The Stopwatch is created on the first profiled read. Start and Stop on the same
            // Stopwatch add up, so Elapsed is the total over all reads.
            if (readTimer == null)
            {
                readTimer = new System.Diagnostics.Stopwatch();
            }
            readTimer.Start();
        }
    }
    private void StopRead()
    {
        if (!profilingEnabled)
        {
        }
        else
        {
            // StopRead depends on StartRead having created the timer, so the two calls must stay
            // paired and in this order.
            readTimer.Stop();
            readCount++;
        }
    }
    private void StartWrite()
    {
        if (!profilingEnabled)
        {
        }
        else
        {
            if (writeTimer == null)
            {
                writeTimer = new System.Diagnostics.Stopwatch();
            }
            writeTimer.Start();
        }
    }
    private void StopWrite()
    {
        if (!profilingEnabled)
        {
        }
        else
        {
            writeTimer.Stop();
            writeCount++;
        }
    }
    /// <summary>
    /// Returns 0 when no profiled read has happened yet.
    /// </summary>
    private float GetReadSeconds()
    {
        float c;
        float b;
        float d;
        if (readTimer != null)
        {
            System.TimeSpan a = readTimer.Elapsed;
            c = (float)a.TotalSeconds;
        }
        else
        {
            c = 0;
        }
        b = c;

        d = b;
        return d;
    }
    private float GetWriteSeconds()
    {
        float c;
        float b;
        float d;
        if (writeTimer != null)
        {
            System.TimeSpan a = writeTimer.Elapsed;
            c = (float)a.TotalSeconds;
        }
        else
        {
            c = 0;
        }
        b = c;

        d = b;
        return d;
    }
    internal void PrintStatistics()
    {
        if (!profilingEnabled)
        {
        }
        else
        {
            // These lines run only when profiling is on.
            System.Console.WriteLine(string.Format("{0} passes took {1} seconds for register checking.", readCount, GetReadSeconds()));
            System.Console.WriteLine(string.Format("{0} passes took {1} seconds for register allocation.", writeCount, GetWriteSeconds()));
            // items.Length includes the extra slot, so it prints a+1.
            System.Console.WriteLine(string.Format("Originally {0} pregisters needed.", items.Length));
        }
    }
}
