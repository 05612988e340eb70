/// <summary>
/// Process-wide collector, created once by a static initializer and reached through GetInstance.
/// Each value sits in a one-element array, and most have their own lock object. TakeDecimalTotal
/// and TakeLongTotal read a total and reset it to zero inside one lock, so no update made under
/// that lock can fall between the read and the reset. The Log methods do not touch the fields: each
/// packs this instance and its arguments into an array and passes them, with a fixed key, to a
/// script engine run over a resource stream.
/// </summary>
internal sealed class MetricsCollector
{
    // Singleton:
    private MetricsCollector()
    {
        // Init fields.
        lastTicks[0] = -1;
        sampleCount[0] = 0;
        lastSeenTicks[0] = -1;
    }

    static readonly MetricsCollector instance = new MetricsCollector();

    public static MetricsCollector GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Internal, so other classes can reach it; updates must take decimalTotalsLock for
    /// TakeDecimalTotal's read-and-reset to stay atomic.
    /// </summary>
    internal decimal[] decimalTotals = new decimal[1];
    internal readonly object decimalTotalsLock = new object();

    internal long[] longTotals = new long[1];
    internal readonly object longTotalsLock = new object();

    internal long[] lastTicks = new long[1];

    internal int[] sampleCount = new int[1];
    internal readonly object sampleCountLock = new object();

    internal long[] lastSeenTicks = new long[1];
    internal readonly object lastSeenLock = new object();

    long[] counterValue = new long[1];
    internal long GetCounterValue()
    {
        long returnValue = 0;
        // Reads go through the same lock as SetCounterValue.
        lock (this.counterLock)
        {
            returnValue = this.counterValue[0];
        }
        return returnValue;
    }
    internal void SetCounterValue(long value)
    {
        lock (this.counterLock)
        {
            this.counterValue[0] = value;
        }
    }
    readonly object counterLock = new object();

    private const decimal Hundred = 100m;

    internal void LogLongFlag(long value, bool flag)
    {
        object[] args = new object[3]
        {
            this,
            value,
            flag
        };
        ScriptEngine engine = ScriptHost3.GetEngine();
        global::System.IO.Stream stream = ScriptHost3.GetResourceStream();
        engine.Run(stream, "d_Wi<`Pffh", args);
    }

    internal void LogDecimalFlag(decimal value, bool flag)
    {
        object[] args = new object[3]
        {
            this,
            value,
            flag
        };
        ScriptEngine engine = ScriptHost3.GetEngine();
        global::System.IO.Stream stream = ScriptHost3.GetResourceStream();
        engine.Run(stream, "kJ>'Q`Pfff", args);
    }

    internal decimal TakeDecimalTotal()
    {
        decimal returnValue = default(decimal);
        lock (this.decimalTotalsLock)
        {
            returnValue = this.decimalTotals[0];
            this.decimalTotals[0] = 0;
        }
        return returnValue;
    }

    internal long TakeLongTotal()
    {
        long returnValue = 0;
        lock (this.longTotalsLock)
        {
            returnValue = this.longTotals[0];
            this.longTotals[0] = (long)0;
        }
        return returnValue;
    }

    internal void LogDouble(double value)
    {
        object[] args = new object[2]
        {
            this,
            value
        };
        ScriptEngine engine = ScriptHost3.GetEngine();
        global::System.IO.Stream stream = ScriptHost3.GetResourceStream();
        engine.Run(stream, "6,CIU`PffY", args);
    }
}
