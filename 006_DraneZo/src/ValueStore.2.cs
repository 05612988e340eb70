using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
/// <summary>
/// Behaviour lives in the invoker. Each member passes an operation id and an argument array whose
/// first slot is this, and the argument order and count must match what that id expects.
/// </summary>
internal sealed class ValueStore : IValueStore {
    private static readonly IValueStore defaultStore;
    private decimal[] decimalValues;
    private ValueBox<long> longValues;
    private readonly object longLock;
    private readonly object decimalLock;
    private ValueBox<long> pendingValues;
    private readonly object pendingLock;
    /// <summary>
    /// This declares the decimal constant 100, with scale 0, sign 0 and low word 100.
    /// </summary>
    [DecimalConstant((byte)0, (byte)0, 0u, 0u, 100u)]
    private static readonly DecimalScale scale;
    private ValueBox<long> firstCounters;
    private ValueBox<long> secondCounters;
    private ValueBox<int> intCounters;
    private object firstState;
    private object secondState;
    private ValueStore() {
        // Fields are filled before Initialize runs, so the instance it receives already has its
        // arrays and locks.
        InitializeFields(ref decimalValues, ref longValues, ref longLock, ref decimalLock, ref pendingValues, ref pendingLock);
        Initialize();
    }
    /// <summary>
    /// This runs one invoker operation once per type, before any instance or static member is used.
    /// </summary>
    static ValueStore() {
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "s*/p>H@'nA";
        v.Invoke(str, mID, null);
    }
    /// <summary>
    /// The invoker's result is cast to IValueStore, and any other type throws InvalidCastException.
    /// </summary>
    public static IValueStore Create() {
        return (IValueStore)ResourceLoader3.GetInvoker().InvokeFunction(ResourceLoader3.OpenResourceStream(), "\\TiLMH@'nA", null);
    }
    /// <summary>
    /// The cast yields null if the invoker returns null, and the array getters below follow the
    /// same pattern.
    /// </summary>
    public long[] GetLongs() {
        return (long[])ResourceLoader3.GetInvoker().InvokeFunction(ResourceLoader3.OpenResourceStream(), "0R.tnH@'n@", new object[1]
        {
            this
        });
    }
    private void SetLongs(long[] a) {
        object[] value = new object[2]
        {
            this,
            a
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "7!O*-H@'nC";
        v.Invoke(str, mID, value);
    }
    public long[] GetLongValues() {
        return (long[])ResourceLoader3.GetInvoker().InvokeFunction(ResourceLoader3.OpenResourceStream(), "a*;u[H@'n@", new object[1]
        {
            this
        });
    }
    private void SetLongValues(long[] a) {
        object[] value = new object[2]
        {
            this,
            a
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "l$.T(H@'nC";
        v.Invoke(str, mID, value);
    }
    public int[] GetInts() {
        return (int[])ResourceLoader3.GetInvoker().InvokeFunction(ResourceLoader3.OpenResourceStream(), "T6Pa3H@'nB", new object[1]
        {
            this
        });
    }
    private void SetInts(int[] a) {
        object[] value = new object[2]
        {
            this,
            a
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "*-cjZH@'nE";
        v.Invoke(str, mID, value);
    }
    public object GetObject() {
        return ResourceLoader3.GetInvoker().InvokeFunction(ResourceLoader3.OpenResourceStream(), "S9TF0H@'nE", new object[1]
        {
            this
        });
    }
    private void SetObject(object a) {
        object[] value = new object[2]
        {
            this,
            a
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "qfmL:H@'nD";
        v.Invoke(str, mID, value);
    }
    public object GetValue() {
        return ResourceLoader3.GetInvoker().InvokeFunction(ResourceLoader3.OpenResourceStream(), "4*Z.$H@'nD", new object[1]
        {
            this
        });
    }
    private void SetValue(object a) {
        object[] value = new object[2]
        {
            this,
            a
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "Y]tPDH@'nD";
        v.Invoke(str, mID, value);
    }
    /// <summary>
    /// Unboxing to long throws if the invoker returns null or a value of another type.
    /// </summary>
    private long ReadLong() {
        return (long)ResourceLoader3.GetInvoker().InvokeFunction(ResourceLoader3.OpenResourceStream(), "4*Z.$H@'nG", new object[1]
        {
            this
        });
    }
    private void WriteLong(long a) {
        object[] value = new object[2]
        {
            this,
            a
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "EHlkZH@'nF";
        v.Invoke(str, mID, value);
    }
    public void SetDecimal(decimal a) {
        object[] value = new object[2]
        {
            this,
            a
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "EHlkZH@'n9";
        v.Invoke(str, mID, value);
    }
    public void SetLong(long a) {
        object[] value = new object[2]
        {
            this,
            a
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "[!6tHH@'nF";
        v.Invoke(str, mID, value);
    }
    public void SetLongChecked(long a, bool b) {
        object[] value = new object[3]
        {
            this,
            a,
            b
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "h0=<qH@'n9";
        v.Invoke(str, mID, value);
    }
    public void SetDecimalChecked(decimal a, bool b) {
        object[] value = new object[3]
        {
            this,
            a,
            b
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        string mID = "P'DA&H@'n;";
        v.Invoke(str, mID, value);
    }
    /// <summary>
    /// This is a read-and-clear: the value is consumed, so a second call returns zero until
    /// something is written again.
    /// </summary>
    public decimal GetDecimal() {
        decimal result = default(decimal);
        object obj = decimalLock;
        bool locked = false;
        try {
            // locked becomes true only once the monitor is held, so finally never exits a lock it
            // does not own.
            Monitor.Enter(obj, ref locked);
            result = decimalValues[0];
            decimalValues[0] = default(decimal);
        } finally {
            if (locked) {
                Monitor.Exit(obj);
            }
        }
        return result;
    }
    /// <summary>
    /// This is the same read-and-clear as GetDecimal on slot 0, under longLock, and the lock is
    /// released on return.
    /// </summary>
    public long GetLong() {
        long result = 0L;
        lock (longLock) {
            result = longValues.GetValues()[0];
            longValues.GetValues()[0] = 0L;
            return result;
        }
    }
    /// <summary>
    /// Refs cannot be stored in the argument array, so the values travel in it and are copied back
    /// afterwards.
    /// </summary>
    private static void InitializeFields(ref decimal[] decimals, ref ValueBox<long> longs, ref object longsLock, ref object decimalsLock, ref ValueBox<long> pending, ref object pendingSync) {
        object[] value = new object[6]
        {
            decimals,
            longs,
            longsLock,
            decimalsLock,
            pending,
            pendingSync
        };
        NativeInvoker v = ResourceLoader3.GetInvoker();
        Stream str = ResourceLoader3.OpenResourceStream();
        try {
            v.Invoke(str, "8U,W2H@'nL", value);
        } finally {
            // The copy-back runs even when Invoke throws, so the fields take whatever the array
            // holds at that point. A wrong type in a slot throws InvalidCastException here.
            decimals = (decimal[])value[0];
            longs = (ValueBox<long>)value[1];
            longsLock = value[2];
            decimalsLock = value[3];
            pending = (ValueBox<long>)value[4];
            pendingSync = value[5];
        }
    }
    private void Initialize() {
        ResourceLoader3.GetInvoker().Invoke(ResourceLoader3.OpenResourceStream(), "iHT`uH@'nO", new object[1]
        {
            this
        });
    }
}
