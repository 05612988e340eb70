/// <summary>
/// Process-wide singleton that keeps each shared value in a one-element array guarded by its own
/// lock object. StartTimedThread launches a thread and records the start time as ticks, which
/// GetTicks reads back. TakeDecimal and TakeLong read a pending value and reset it to zero under
/// the lock, so each pending amount is handed out once.
/// </summary>
internal sealed class PerformanceCounters {
    internal decimal[] pendingDecimals;
    internal long[] pendingLongs;
    internal readonly object pendingLongLock;
    internal readonly object decimalLock;
    private long[] startTicks;
    private readonly object startTicksLock;
    internal long[] cachedLongs;
    internal int[] cachedInts;
    internal readonly object cachedIntsLock;
    internal long[] cachedLimits;
    internal readonly object cachedLimitsLock;

    private static readonly PerformanceCounters instance = new PerformanceCounters();

    private PerformanceCounters() {
        pendingDecimals = new decimal[1];
        pendingLongs = new long[1];
        pendingLongLock = new object();
        decimalLock = new object();
        startTicks = new long[1];
        startTicksLock = new object();
        // The cached long and limit values start at -1, while the cached int starts at 0.
        cachedLongs = new long[1] { -1L };
        cachedInts = new int[1];
        cachedIntsLock = new object();
        cachedLimits = new long[1] { -1L };
        cachedLimitsLock = new object();
    }

    public static PerformanceCounters GetInstance() {
        return instance;
    }

    internal long GetTicks() {
        long temp = 0L;

        lock (startTicksLock) {
            temp = startTicks[0];
        }

        return temp;
    }

    internal void SetTicks(long value) {
        lock (startTicksLock) {
            startTicks[0] = value;
        }
    }

    internal void StartTimedThread() {
        System.DateTime appStartTime = default(System.DateTime);
        System.Threading.Thread thrdTimer = new System.Threading.Thread(HostInfo.hbov().hbpd);
        thrdTimer.Start();
        // The time is taken after the thread starts, so GetTicks still returns 0 until SetTicks
        // runs.
        appStartTime = System.DateTime.Now;

        long appStartTicks = appStartTime.Ticks;
        SetTicks(appStartTicks);
    }

    internal decimal TakeDecimal() {
        decimal temp = 0m;

        lock (decimalLock) {
            temp = pendingDecimals[0];
            pendingDecimals[0] = 0m;
        }

        return temp;
    }

    internal long TakeLong() {
        long temp = 0L;

        lock (pendingLongLock) {
            temp = pendingLongs[0];
            pendingLongs[0] = 0L;
        }

        return temp;
    }
}
