/// <summary>
/// Holds buffers of decimals, longs and ints, most of whose operations go through a shared resource
/// invoker. Each such call packs the instance and its arguments into an object array and passes it
/// with a key string. It uses hdvb when a result is cast back and hdke when none is returned. Only
/// GetDecimal and GetLong run locally: each reads slot 0 under its own lock, returns it and resets
/// it to zero, so a second call with no write in between returns zero. Construction fills the
/// fields through InitializeFields before Initialize runs.
/// </summary>
internal sealed class ScriptBase : IValueArrays
{
    private static readonly IValueArrays instance;
    private decimal[] decimals;
    private Buffer2<long> counters;
    private readonly object countersLock;
    private readonly object decimalsLock;
    private Buffer2<long> totals;
    private readonly object totalsLock;
    private const decimal Hundred = 100m;
    private Buffer2<long> pending;
    private Buffer2<long> completed;
    private Buffer2<int> indexes;
    private object state;
    private object tag;

    private ScriptBase()
    {
        // This must come before Initialize, because Initialize hands the invoker this object,
        // whose fields should already be set.
        InitializeFields(ref decimals, ref counters, ref countersLock, ref decimalsLock, ref totals, ref totalsLock);
        Initialize();
    }

    static ScriptBase()
    {
        // Runs the type's static setup through the invoker once, before ScriptBase is first used.
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "mX0;)IsugX", null);
    }

    public static IValueArrays Create()
    {
        // The private constructor is not called here. The instance comes back from the invoker and
        // is cast to the interface.
        return (IValueArrays)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "TR;$0IsugX", null);
    }

    public long[] GetLongs()
    {
        object[] args = new object[] { this };
        return (long[])EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), ")16^SIsugQ", args);
    }

    private void SetLongs(long[] values)
    {
        object[] args = new object[] { this, values };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "210[oIsugR", args);
    }

    public long[] GetLongValues()
    {
        object[] args = new object[] { this };
        return (long[])EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "[X<@FIsugQ", args);
    }

    private void SetLongValues(long[] values)
    {
        object[] args = new object[] { this, values };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "d!U+`IsugR", args);
    }

    public int[] GetInts()
    {
        object[] args = new object[] { this };
        return (int[])EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "N-onqIsugS", args);
    }

    private void SetInts(int[] values)
    {
        object[] args = new object[] { this, values };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "\"+5B=IsugT", args);
    }

    public object GetState()
    {
        object[] args = new object[] { this };
        return EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "K7%rhIsugT", args);
    }

    private void SetState(object value)
    {
        object[] args = new object[] { this, value };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "i-]fpIsugM", args);
    }

    public object GetValue()
    {
        object[] args = new object[] { this };
        return EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "+FJHZIsugM", args);
    }

    private void SetValue(object value)
    {
        object[] args = new object[] { this, value };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "T6tp/IsugM", args);
    }

    private long GetCount()
    {
        object[] args = new object[] { this };
        return (long)EmbeddedResourceLoader.GetInstance().hdvb(EmbeddedResourceLoader.GetResourceStream(), "*.<*WIsugW", args);
    }

    private void SetCount(long value)
    {
        object[] args = new object[] { this, value };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "8ptu0IsugX", args);
    }

    public void AddDecimal(decimal value)
    {
        object[] args = new object[] { this, value };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "8ptu0IsugQ", args);
    }

    public void AddLong(long value)
    {
        object[] args = new object[] { this, value };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "Q[O.(IsugX", args);
    }

    public void AddLong(long value, bool flag)
    {
        object[] args = new object[] { this, value, flag };
        // This overload passes the flag as a third argument and uses its own key, separate from
        // the one-argument AddLong.
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "_L6]SIsugQ", args);
    }

    public void AddDecimal(decimal value, bool flag)
    {
        object[] args = new object[] { this, value, flag };
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "JUMfgIsugS", args);
    }

    public decimal GetDecimal()
    {
        decimal result = default(decimal);
        // decimalsLock guards decimals, so the read and the reset act as one step for any other
        // code holding the same lock.
        lock (decimalsLock)
        {
            result = decimals[0];
            decimals[0] = default(decimal);
        }
        return result;
    }

    public long GetLong()
    {
        long result = 0L;
        // Follows the same read-and-clear pattern as GetDecimal, guarded by countersLock instead.
        lock (countersLock)
        {
            result = counters.abte()[0];
            counters.abte()[0] = 0L;
        }
        return result;
    }

    private static void InitializeFields(ref decimal[] decimalValues, ref Buffer2<long> counterValues, ref object counterLock, ref object decimalLock, ref Buffer2<long> totalValues, ref object totalLock)
    {
        // The six references go in by position. The order here must match the order in which the
        // finally block reads them back.
        object[] args = new object[6];
        args[0] = decimalValues;
        args[1] = counterValues;
        args[2] = counterLock;
        args[3] = decimalLock;
        args[4] = totalValues;
        args[5] = totalLock;
        ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
        System.IO.Stream stream = EmbeddedResourceLoader.GetResourceStream();
        // The finally block copies the array back even if the call throws, so anything the invoker
        // stored before failing still reaches the caller's fields.
        try
        {
            invoker.hdke(stream, "2LKdpIsugU", args);
        }
        finally
        {
            decimalValues = (decimal[])args[0];
            counterValues = (Buffer2<long>)args[1];
            counterLock = args[2];
            decimalLock = args[3];
            totalValues = (Buffer2<long>)args[4];
            totalLock = args[5];
        }
    }

    private void Initialize()
    {
        object[] args = new object[] { this };
        // Passes the instance itself so the invoker can work on its fields.
        EmbeddedResourceLoader.GetInstance().hdke(EmbeddedResourceLoader.GetResourceStream(), "c?sn^IsugV", args);
    }
}
