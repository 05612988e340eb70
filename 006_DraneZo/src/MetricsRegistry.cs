/// <summary>
/// Process-wide counter store, created once by the static constructor and reached through
/// GetInstance. Each value lives in element 0 of a one-element array paired with its own lock
/// object. ReadSnapshot, WriteSnapshot and the Take methods work under the matching lock. The three
/// logging methods pass the instance and their arguments to the ResourceLoader7 dispatcher. Each
/// Take method resets its value to zero as it reads, so one accumulated amount is handed out only
/// once.
/// </summary>
internal sealed class MetricsRegistry {
    internal decimal[] decimalValues;

    internal long[] longValues;

    /// <summary>
    /// The lock objects are internal alongside their arrays, so code outside the class can take the
    /// same lock that TakeLong and TakeDecimal use.
    /// </summary>
    internal readonly object longValuesLock;

    internal readonly object decimalValuesLock;

    private long[] snapshot;

    private readonly object snapshotLock;

    internal long[] lastEventValue;

    internal int[] eventCount;

    internal readonly object eventLock;

    internal long[] lastLoggedValue;

    internal readonly object valueLock;

    private static readonly MetricsRegistry instance;

    private const decimal Hundred = 100m;

    static MetricsRegistry() {
        instance = new MetricsRegistry();
    }

    private MetricsRegistry() {
        this.decimalValues = new decimal[1];
        this.longValues = new long[1];
        this.longValuesLock = new object();
        this.decimalValuesLock = new object();
        this.snapshot = new long[1];
        this.snapshotLock = new object();
        this.lastEventValue = new long[1];
        this.eventCount = new int[1];
        this.eventLock = new object();
        this.lastLoggedValue = new long[1];
        this.valueLock = new object();
        // These start at -1 instead of the default 0, so an initial state can be told apart from a
        // stored 0.
        this.lastEventValue[0] = -1L;
        this.eventCount[0] = 0;
        this.lastLoggedValue[0] = -1L;
    }

    public static MetricsRegistry GetInstance() {
        MetricsRegistry registry = MetricsRegistry.instance;
        return registry;
    }

    internal long ReadSnapshot() {
        long num = 0L;
        // A long read is not guaranteed atomic on 32-bit runtimes. Holding snapshotLock ensures a
        // value from WriteSnapshot is seen whole.
        lock (this.snapshotLock) {
            num = this.snapshot[0];
        }
        long result = num;
        return result;
    }

    internal void WriteSnapshot(long value) {
        lock (this.snapshotLock) {
            this.snapshot[0] = value;
        }
    }

    internal void LogValue(double value) {
        object[] array = new object[2];
        // The instance goes in slot 0 so the dispatched routine can reach these arrays and locks.
        array[0] = this;
        array[1] = value;
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "aD#C)Ci+'G", array);
    }

    internal void LogEvent(long value, bool flag) {
        object[] array = new object[3];
        array[0] = this;
        array[1] = value;
        array[2] = flag;
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "Y%_WdCi+'D", array);
    }

    internal void LogValue(decimal value, bool flag) {
        object[] array = new object[3];
        array[0] = this;
        array[1] = value;
        array[2] = flag;
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "4)&GFCi+'A", array);
    }

    internal decimal TakeDecimal() {
        decimal result;
        // The read and the reset share one lock, so no other holder of decimalValuesLock can slip
        // in between. A stored 12.5 is returned and 0 is left behind.
        lock (this.decimalValuesLock) {
            result = this.decimalValues[0];
            this.decimalValues[0] = default(decimal);
        }
        return result;
    }

    internal long TakeLong() {
        long num = 0L;
        // Same take-and-clear as TakeDecimal but for longValues: a stored 40 returns 40 and leaves
        // 0.
        lock (this.longValuesLock) {
            num = this.longValues[0];
            this.longValues[0] = 0L;
        }
        long result = num;
        return result;
    }
}
