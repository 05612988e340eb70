/// <summary>
/// Holds one shared set of counters: a decimal sum, a pending count, a gauge, minimums, a sample
/// count and maximums. Each value sits in a one-element array with its own lock object.
/// TakeDecimalSum and TakeCount read and zero their value in one locked step, and GetGauge and
/// SetGauge go through gaugeLock. The Report methods pass this instance and their arguments to a
/// ResourceLoader7 call.
/// </summary>
internal sealed class PerformanceCounters {
    internal decimal[] DecimalSums = new decimal[1];

    internal long[] PendingCount = new long[1];

    internal readonly object CountLock = new();

    internal readonly object DecimalLock = new();

    private long[] gauge = new long[1];

    private readonly object gaugeLock = new();

    internal long[] Minimums = new long[1];

    internal int[] Samples = new int[1];

    internal readonly object MinimumLock = new();

    internal long[] Maximums = new long[1];

    internal readonly object MaximumLock = new();

    private PerformanceCounters() {
        Minimums[0] = -1;
        Samples[0] = 0;
        Maximums[0] = -1;
    }

    /// <summary>
    /// The constructor is private and only this field calls it, so every GetInstance caller shares
    /// these arrays and locks.
    /// </summary>
    private static readonly PerformanceCounters Instance = new PerformanceCounters();

    private static readonly decimal Hundred = 100;

    public static PerformanceCounters GetInstance() {
        return Instance;
    }

    internal long GetGauge()
    {
        long num = 0;
        lock (gaugeLock)
        {
            num = gauge[0];
        }

        return num;
    }

    internal void SetGauge(long value) {
        lock (gaugeLock) {
            gauge[0] = value;
        }
    }

    internal void ReportDouble(double value) {
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "nS;lTCi+(C", [
            this,
            value
        ]);
    }

    internal void ReportLong(long value, bool flag) {
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "f5#,:Ci+(@", [
            this,
            value,
            flag
        ]);
    }

    internal void ReportDecimal(decimal value, bool flag) {
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), ",\\q.1Ci+(=", [
            this,
            value,
            flag
        ]);
    }

    /// <summary>
    /// Reading and zeroing happen under DecimalLock together, so each amount is returned once; a
    /// second call with nothing added in between returns 0.
    /// </summary>
    internal decimal TakeDecimalSum()
    {
        decimal num = 0m;
        lock (DecimalLock)
        {
            num = DecimalSums[0];
            DecimalSums[0] = 0m;
        }

        return num;
    }

    /// <summary>
    /// Same read-and-zero step as TakeDecimalSum, guarded by CountLock.
    /// </summary>
    internal long TakeCount()
    {
        long num = 0;
        lock (CountLock)
        {
            num = PendingCount[0];
            PendingCount[0] = 0;
        }

        return num;
    }
}
