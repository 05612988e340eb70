/// <summary>
/// Holds shared decimal and long values that callers read and clear, while most other operations
/// are forwarded through an invoker. Each forwarding method packs this and its arguments into an
/// object array. It passes that array, with a stream from DynamicInvoker and a string key, to aejh
/// when a result is needed or to aeck when none is, and casts any result to the declared return
/// type. Construction first fills the readonly storage and lock fields through InitializeFields and
/// then runs Initialize. GetDecimal and GetLong depend on those locks being set.
/// </summary>
internal sealed class CacheStore : IValueSerializer {
    private static readonly IValueSerializer instance;
    private decimal[] decimalValues;
    private ValueBox<long> longValues;
    private readonly object longLock;
    private readonly object decimalLock;
    private ValueBox<long> pendingLongs;
    private readonly object syncRoot;
    [System.Runtime.CompilerServices.DecimalConstant((byte)0, (byte)0, 0u, 0u, 100u)]
    private static readonly DecimalScale percentScale;
    private ValueBox<long> longValues2;
    private ValueBox<long> longValues3;
    private ValueBox<int> intValues;
    private object objectValue;
    private object objectValue2;
    private ValueBox<long> longValues4;
    private object objectValue3;
    private ValueBox<long> longValues5;
    private object objectValue4;
    private CacheStore() {
        InitializeFields(ref decimalValues, ref longValues, ref longLock, ref decimalLock, ref pendingLongs, ref syncRoot);
        Initialize();
    }
    /// <summary>
    /// Runs once before the type is first used, and passes the invoker no arguments because no
    /// instance exists yet.
    /// </summary>
    static CacheStore() {
        Invoker invoker = DynamicInvoker.btjg();
        System.IO.Stream stream = DynamicInvoker.btje();
        invoker.aeck(stream, "h8$qF`Pfe&", null);
    }
    /// <summary>
    /// The constructor is private, so outside code gets an instance from this call. A result of any
    /// other type makes the cast throw InvalidCastException.
    /// </summary>
    public static IValueSerializer Create() {
        return (IValueSerializer)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "UVOda`Pfe&", null);
    }
    /// <summary>
    /// Getters pass only this, while the matching private setters pass this followed by the new
    /// value, in that order.
    /// </summary>
    public long[] GetLongArray() {
        object[] args = new object[] { this };
        return (long[])DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), ".)<a;`Pfe&", args);
    }
    private void SetLongArray(long[] value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "?GOIq`Pfe4", args);
    }
    public long[] GetLongArray2() {
        object[] args = new object[] { this };
        return (long[])DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "Q,(;S`Pfe'", args);
    }
    private void SetLongArray2(long[] value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "4i\"tP`Pfe4", args);
    }
    public int[] GetIntArray() {
        object[] args = new object[] { this };
        return (int[])DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "42AbN`Pfe2", args);
    }
    private void SetIntArray(int[] value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "]\"l5#`Pfe3", args);
    }
    public object GetObject2() {
        object[] args = new object[] { this };
        return DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "3l&YM`Pfe3", args);
    }
    private void SetObject2(object value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "Q,(;S`Pfe1", args);
    }
    public object GetObject3() {
        object[] args = new object[] { this };
        return DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "T>8@]`Pfe0", args);
    }
    private void SetObject3(object value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), ">en7o`Pfe1", args);
    }
    public long[] GetLongArray3() {
        object[] args = new object[] { this };
        return (long[])DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "I_`k<`Pfe'", args);
    }
    private void SetLongArray3(long[] value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "R)$VV`Pfe5", args);
    }
    public object GetObject() {
        object[] args = new object[] { this };
        return DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "!5QLh`Pfe0", args);
    }
    private void SetObject(object value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "\\]2P(`Pfe9", args);
    }
    public long[] GetLongArray4() {
        object[] args = new object[] { this };
        return (long[])DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "kJ5!P`Pfe4", args);
    }
    private void SetLongArray4(long[] value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "GJM,5`Pfe5", args);
    }
    public object GetObject4() {
        object[] args = new object[] { this };
        return DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "h8$qF`Pfe1", args);
    }
    private void SetObject4(object value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "j2T!R`Pfe6", args);
    }
    /// <summary>
    /// The result is unboxed to long, so a null or a differently boxed value from the invoker
    /// throws instead of being converted.
    /// </summary>
    private long ReadLong() {
        object[] args = new object[] { this };
        return (long)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "kf1NW`PfeE", args);
    }
    private void WriteLong(long value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "h8[@L`PfeJ", args);
    }
    public void SetDecimal(decimal value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "p;b(f`Pfgh", args);
    }
    public void SetLong(long value) {
        object[] args = new object[] { this, value };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "lGpfZ`Pfgj", args);
    }
    /// <summary>
    /// The value and the flag travel as the second and third array entries, boxed on the way.
    /// </summary>
    public void SetLong(long value, bool flag) {
        object[] args = new object[] { this, value, flag };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "fuM\"I`Pfgf", args);
    }
    public void SetDecimal(decimal value, bool flag) {
        object[] args = new object[] { this, value, flag };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "*ll18`PffW", args);
    }
    /// <summary>
    /// Reads and clears under decimalLock: if slot 0 holds 5, the first call returns 5 and leaves
    /// 0, so a second call returns 0 unless a setter has refilled it. The lock keeps two callers
    /// from both taking the same value.
    /// </summary>
    public decimal GetDecimal() {
        decimal value = default(decimal);
        lock (decimalLock) {
            value = decimalValues[0];
            decimalValues[0] = default(decimal);
        }
        return value;
    }
    public long GetLong() {
        long value = 0L;
        lock (longLock) {
            // The first element of the buffer returned by afjh is taken and then zeroed inside the
            // same lock, in the same read-and-clear pattern as GetDecimal.
            value = longValues.afjh()[0];
            longValues.afjh()[0] = 0L;
        }
        return value;
    }
    /// <summary>
    /// Readonly fields can be passed by reference only inside a constructor, so the constructor
    /// hands them here. They are boxed into a six-entry array in a fixed order, which the invoked
    /// code reads and may replace.
    /// </summary>
    private static void InitializeFields(ref decimal[] decimals, ref ValueBox<long> longs, ref object longSync, ref object decimalSync, ref ValueBox<long> pending, ref object sync) {
        object[] args = new object[6];
        args[0] = decimals;
        args[1] = longs;
        args[2] = longSync;
        args[3] = decimalSync;
        args[4] = pending;
        args[5] = sync;
        Invoker invoker = DynamicInvoker.btjg();
        System.IO.Stream stream = DynamicInvoker.btje();
        try {
            invoker.aeck(stream, "S%uqY`Pfe*", args);
        } finally {
            decimals = (decimal[])args[0];
            longs = (ValueBox<long>)args[1];
            longSync = args[2];
            decimalSync = args[3];
            pending = (ValueBox<long>)args[4];
            sync = args[5];
        }
    }
    /// <summary>
    /// Runs after InitializeFields in the constructor, so the invoked code sees whatever that step
    /// stored in the storage and lock fields.
    /// </summary>
    private void Initialize() {
        object[] args = new object[] { this };
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "IDEb;`Pfe+", args);
    }
}
