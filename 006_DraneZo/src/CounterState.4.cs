/*
 * Holds per-instance counters and running totals whose reads, writes, construction and static
 * setup are mostly carried out by an invoker from EmbeddedResources, which is given a stream, a
 * string key and an argument array. Each wrapper method packs the instance and its arguments into
 * that array and leaves the work to the invoker. Only GetDecimal and GetLong have bodies in C#:
 * each reads slot zero and resets it under its own lock. Construction runs in two steps, filling
 * the six core fields by reference first and then running the per-instance initialization.
 */
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Instances come from Create, because the constructor is private; the public getters and setters
/// all go through the shared invoker and stream.
/// </summary>
internal sealed class CounterState : IPrimitiveBag
{
    private static readonly IPrimitiveBag Instance;

    private decimal[] decimalTotals;

    private ValueCell<long> longCounter;

    /// <summary>
    /// Lock object for longCounter; GetLong holds it while it reads and clears the counter.
    /// </summary>
    private readonly object longLock;

    /// <summary>
    /// Lock object for decimalTotals; GetDecimal holds it while it reads and clears the total.
    /// </summary>
    private readonly object decimalLock;

    private ValueCell<long> secondCounter;

    private readonly object secondLock;

    private const decimal Hundred = 100m;

    private ValueCell<long> longsCell;

    private ValueCell<long> longsAltCell;

    private ValueCell<int> intsCell;

    private object objectB;

    private object objectC;

    private ValueCell<long> bufferCell;

    private object objectA;

    private ValueCell<long> cacheCell;

    private object objectD;

    /// <summary>
    /// The order matters: InitializeFields fills the readonly fields and lock objects through ref
    /// parameters, and only after that is Initialize handed the instance.
    /// </summary>
    private CounterState()
    {
        InitializeFields(ref decimalTotals, ref longCounter, ref longLock, ref decimalLock, ref secondCounter, ref secondLock);
        Initialize();
    }

    /// <summary>
    /// Runs once, before the first instance is created or any static member is used, and passes the
    /// invoker no arguments.
    /// </summary>
    static CounterState()
    {
        ResourceInvoker invoker = EmbeddedResources.GetInvoker();
        Stream stream = EmbeddedResources.GetStream();
        invoker.Invoke(stream, "rn#WIe^W3[", null);
    }

    public static IPrimitiveBag Create()
    {
        // A null result passes the cast, but a result of any type other than IPrimitiveBag throws
        // InvalidCastException.
        return (IPrimitiveBag)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "Ut=)De^W3[", null);
    }

    [SpecialName]
    public long[] GetLongs()
    {
        // The instance goes in slot zero, so the invoker knows which object's state to read; the
        // same layout is used by every instance wrapper below.
        object[] args = new object[1];
        args[0] = this;
        return (long[])EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "/_AJ\"e^W3[", args);
    }

    private void SetLongs(long[] values)
    {
        object[] args = new object[2];
        args[0] = this;
        // The array is passed in slot one as a reference, so the invoker receives the caller's
        // array and not a copy of its elements.
        args[1] = values;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "A(T2Xe^W3Y", args);
    }

    [SpecialName]
    public long[] GetLongsAlt()
    {
        object[] args = new object[1];
        args[0] = this;
        return (long[])EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "[b'!Ve^W3X", args);
    }

    private void SetLongsAlt(long[] values)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = values;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "hUg6)e^W3V", args);
    }

    [SpecialName]
    public int[] GetInts()
    {
        object[] args = new object[1];
        args[0] = this;
        return (int[])EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "g=Og%e^W3T", args);
    }

    private void SetInts(int[] values)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = values;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "?.[QRe^W3T", args);
    }

    [SpecialName]
    public object GetObjectB()
    {
        object[] args = new object[1];
        args[0] = this;
        return EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "h:L-(e^W3U", args);
    }

    private void SetObjectB(object value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "[+EdTe^W3b", args);
    }

    [SpecialName]
    public object GetObjectC()
    {
        object[] args = new object[1];
        args[0] = this;
        return EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "^=Ui^e^W3U", args);
    }

    private void SetObjectC(object value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "J(N/te^W3b", args);
    }

    [SpecialName]
    public long[] GetLongsBuffer()
    {
        object[] args = new object[1];
        args[0] = this;
        return (long[])EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "\"4u#Me^W3X", args);
    }

    private void SetLongsBuffer(long[] values)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = values;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "^\":`]e^W3V", args);
    }

    [SpecialName]
    public object GetObjectA()
    {
        object[] args = new object[1];
        args[0] = this;
        return EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "\"4u#Me^W3U", args);
    }

    private void SetObjectA(object value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "-J-_pe^W3b", args);
    }

    [SpecialName]
    public long[] GetLongsCache()
    {
        object[] args = new object[1];
        args[0] = this;
        return (long[])EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "kh\";3e^W3Y", args);
    }

    private void SetLongsCache(long[] values)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = values;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "(t[6be^W3V", args);
    }

    [SpecialName]
    public object GetObjectD()
    {
        object[] args = new object[1];
        args[0] = this;
        return EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "r7BEGe^W3b", args);
    }

    private void SetObjectD(object value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "l.=D4e^W3c", args);
    }

    private long GetCounter()
    {
        object[] args = new object[1];
        args[0] = this;
        // The boxed result is unboxed to long, so a null result throws NullReferenceException and
        // a boxed int throws InvalidCastException.
        return (long)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetStream(), "G1Y3ke^W3c", args);
    }

    private void SetCounter(long value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "T\\%Z@e^W3`", args);
    }

    public void SetDecimal(decimal value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "T\\%Z@e^W3a", args);
    }

    public void SetLong(long value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "rR]NHe^W3a", args);
    }

    public void SetLong(long value, bool flag)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = value;
        // The long and the flag are boxed into the argument array in this order, after the
        // instance.
        args[2] = flag;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "eCW0te^W3^", args);
    }

    public void SetDecimal(decimal value, bool flag)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = value;
        args[2] = flag;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "Mq?G+e^W3\\", args);
    }

    /// <summary>
    /// Read-and-reset: if the total holds 12.5m, the first call returns 12.5m and leaves 0m, and a
    /// second call returns 0m unless something adds to the total in between. Any code that locks
    /// the same object cannot act between the read and the reset.
    /// </summary>
    public decimal GetDecimal()
    {
        decimal result;
        lock (decimalLock)
        {
            result = decimalTotals[0];
            decimalTotals[0] = 0m;
        }

        return result;
    }

    /// <summary>
    /// Works like GetDecimal on the long counter. It calls GetValues twice, so the reset clears the
    /// stored value only if both calls return the same array.
    /// </summary>
    public long GetLong()
    {
        long result;
        lock (longLock)
        {
            result = longCounter.GetValues()[0];
            longCounter.GetValues()[0] = 0L;
        }

        return result;
    }

    /// <summary>
    /// The values go into an object array because the invoker takes arguments by array, not by
    /// reference.
    /// </summary>
    private static void InitializeFields(ref decimal[] totals, ref ValueCell<long> counter, ref object counterLock,
        ref object totalsLock, ref ValueCell<long> second, ref object secondCounterLock)
    {
        object[] args = new object[6];
        args[0] = totals;
        args[1] = counter;
        args[2] = counterLock;
        args[3] = totalsLock;
        args[4] = second;
        args[5] = secondCounterLock;
        ResourceInvoker invoker = EmbeddedResources.GetInvoker();
        Stream stream = EmbeddedResources.GetStream();
        try
        {
            invoker.Invoke(stream, "^=Ui^e^W3/", args);
        }
        finally
        {
            totals = (decimal[])args[0];
            counter = (ValueCell<long>)args[1];
            counterLock = args[2];
            totalsLock = args[3];
            second = (ValueCell<long>)args[4];
            secondCounterLock = args[5];
        }
    }

    /// <summary>
    /// Runs after InitializeFields, so the locks and counters are already assigned when the invoker
    /// receives the instance.
    /// </summary>
    private void Initialize()
    {
        object[] args = new object[1];
        args[0] = this;
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetStream(), "!8#]Je^W3,", args);
    }
}
