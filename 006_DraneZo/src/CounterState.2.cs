/// <summary>
/// A value store whose members mostly forward to a dynamic invoker from ResourceStore.ghtm, each
/// passing the stream from ResourceStore.ghtk, a string key and an argument array. Getters go
/// through adzt and cast the result, setters go through adru, and instance calls put this in slot 0
/// of the array. The static constructor makes one invocation before first use of the type. The
/// private constructor fills six fields through InitializeFields and then calls Initialize.
/// GetDecimal and GetInt64 are the exceptions: they read slot 0 under their own lock and reset it
/// to zero.
/// </summary>
internal sealed class CounterState : IValueStore
{
    private static readonly IValueStore defaultInstance;
    /// <summary>
    /// Slot 0 holds the pending decimal. GetDecimal reads and clears it only while holding
    /// decimalLock.
    /// </summary>
    private decimal[] decimalValues;
    /// <summary>
    /// Read and cleared through abnb() by GetInt64 while holding int64Lock.
    /// </summary>
    private ar<long> int64Values;
    private readonly object int64Lock;
    private readonly object decimalLock;
    private ar<long> int64Cache;
    private readonly object cacheLock;

    /// <summary>
    /// The attribute records the decimal constant 100, with scale 0, sign 0 and a low word of 100.
    /// </summary>
    [System.Runtime.CompilerServices.DecimalConstant((byte)0, (byte)0, 0u, 0u, 100u)]
    private static readonly cp scale;

    private ar<long> primaryBuffer;
    private ar<long> secondaryBuffer;
    private ar<int> indexBuffer;
    private object boxedValue;
    private object stateValue;
    private ar<long> int64Buffer;
    private object objectValue;
    private ar<long> cacheBuffer;
    private object objectRef;

    /// <summary>
    /// InitializeFields must run first, because it assigns the lock objects and arrays that
    /// Initialize and the read-and-reset getters rely on.
    /// </summary>
    private CounterState()
    {
        InitializeFields(ref decimalValues, ref int64Values, ref int64Lock, ref decimalLock, ref int64Cache, ref cacheLock);
        Initialize();
    }

    /// <summary>
    /// Runs once per type before any static or instance member is used. It passes null arguments,
    /// so the invoked code receives no instance.
    /// </summary>
    static CounterState()
    {
        DynamicInvoker invoker = ResourceStore.ghtm();
        System.IO.Stream stream = ResourceStore.ghtk();
        string key = "!#Qe!)&O;<";
        invoker.adru(stream, key, null);
    }

    /// <summary>
    /// The constructor is private, so callers obtain instances here. The cast throws
    /// InvalidCastException if the invoked code returns something that is not an IValueStore.
    /// </summary>
    public static IValueStore Create()
    {
        return (IValueStore)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "IMa.J)&O;<", null);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetPrimaryBuffer()
    {
        // Every getter follows the same pattern: a one-element array holding this, and adzt's
        // result cast to the property type.
        object[] args = new object[1];
        args[0] = this;
        return (long[])ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "pD=tn)&O;<", args);
    }

    private void SetPrimaryBuffer(long[] value)
    {
        // Every setter builds a two-element array of this and the new value, and sends it through
        // adru, which returns nothing.
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "]bhh4)&O;r", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetSecondaryBuffer()
    {
        object[] args = new object[1];
        args[0] = this;
        return (long[])ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "8/NEi)&O;=", args);
    }

    private void SetSecondaryBuffer(long[] value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "i#!OW)&O;r", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int[] GetIndexBuffer()
    {
        object[] args = new object[1];
        args[0] = this;
        return (int[])ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "j;8s[)&O;p", args);
    }

    private void SetIndexBuffer(int[] value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "B,D^3)&O;q", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object GetBoxedValue()
    {
        object[] args = new object[1];
        args[0] = this;
        return ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "k859^)&O;q", args);
    }

    private void SetBoxedValue(object value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), ":)G&o)&O<\"", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object GetStateValue()
    {
        object[] args = new object[1];
        args[0] = this;
        return ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "5StRa)&O<!", args);
    }

    private void SetStateValue(object value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "JJ]IM)&O<\"", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetInt64Buffer()
    {
        object[] args = new object[1];
        args[0] = this;
        return (long[])ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "h&%4T)&O;=", args);
    }

    private void SetInt64Buffer(long[] value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "7i3<h)&O;s", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object GetObject()
    {
        object[] args = new object[1];
        args[0] = this;
        return ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "h&%4T)&O<!", args);
    }

    private void SetObject(object value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "p_Y(o)&O<\"", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetInt64Cache()
    {
        object[] args = new object[1];
        args[0] = this;
        return (long[])ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "3Z&q[)&O;r", args);
    }

    private void SetInt64Cache(long[] value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "WYcg!)&O;s", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object GetObjectRef()
    {
        object[] args = new object[1];
        args[0] = this;
        return ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "\"rJF')&O<\"", args);
    }

    private void SetObjectRef(object value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "b8VNE)&O<*", args);
    }

    /// <summary>
    /// Casting the object to long unboxes it, so the invoked code must return a boxed long exactly.
    /// Any other boxed type throws InvalidCastException.
    /// </summary>
    private long GetTotal()
    {
        object[] args = new object[1];
        args[0] = this;
        return (long)ResourceStore.ghtm().adzt(ResourceStore.ghtk(), "=;r>')&O<'", args);
    }

    private void SetTotal(long value)
    {
        object[] args = new object[2];
        args[0] = this;
        // The long is boxed when stored into the object array.
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "&fVo6)&O<(", args);
    }

    public void SetDecimal(decimal value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "&fVo6)&O<]", args);
    }

    public void SetInt64(long value)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = value;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "f,GeQ)&O<(", args);
    }

    public void SetInt64(long value, bool flag)
    {
        // The overloads that take a flag pass three arguments in this order: this, then the value,
        // then the flag.
        object[] args = new object[3];
        args[0] = this;
        args[1] = value;
        args[2] = flag;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "^)J.8)&O<]", args);
    }

    public void SetDecimal(decimal value, bool flag)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = value;
        args[2] = flag;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "jVo9_)&O<[", args);
    }

    /// <summary>
    /// Read-and-reset: if slot 0 holds 12.5, the first call returns 12.5 and a second call returns
    /// 0 unless the slot is set again in between. The lock makes the read and the clear one step
    /// for every caller that also locks on decimalLock. decimalValues must be non-null and have at
    /// least one element.
    /// </summary>
    public decimal GetDecimal()
    {
        decimal a = default(decimal);
        lock (decimalLock)
        {
            a = decimalValues[0];
            decimalValues[0] = default(decimal);
        }
        return a;
    }

    /// <summary>
    /// Works like GetDecimal, but on a long slot. A value of 42 is returned once, and 0 is returned
    /// after that until a new value is written.
    /// </summary>
    public long GetInt64()
    {
        long a = 0L;
        lock (int64Lock)
        {
            a = int64Values.abnb()[0];
            int64Values.abnb()[0] = 0L;
        }
        return a;
    }

    /// <summary>
    /// The references are copied into an object array so the invoked code can replace them. The
    /// finally block writes every slot back to the ref parameters even if the invocation throws, so
    /// the caller's fields end up holding whatever the array contains at that moment.
    /// </summary>
    private static void InitializeFields(ref decimal[] a, ref ar<long> b, ref object c, ref object d, ref ar<long> e, ref object f)
    {
        object[] g = new object[6];
        g[0] = a;
        g[1] = b;
        g[2] = c;
        g[3] = d;
        g[4] = e;
        g[5] = f;
        DynamicInvoker h = ResourceStore.ghtm();
        System.IO.Stream i = ResourceStore.ghtk();
        try
        {
            h.adru(i, "5StRa)&O;8", g);
        }
        finally
        {
            // These casts throw if the invoked code placed an object of the wrong type in a slot.
            a = (decimal[])g[0];
            b = (ar<long>)g[1];
            c = g[2];
            d = g[3];
            e = (ar<long>)g[4];
            f = g[5];
        }
    }

    /// <summary>
    /// Called only after InitializeFields, so the invoked code sees the fields already assigned.
    /// </summary>
    private void Initialize()
    {
        object[] a = new object[1];
        a[0] = this;
        ResourceStore.ghtm().adru(ResourceStore.ghtk(), "U)4sn)&O;9", a);
    }
}
