/*
 * Most members forward to the handle from EmbeddedResources.GetOrCreateHandle, passing the
 * resource stream, a key string and an argument array that starts with the instance. Getters go
 * through adjr and cast its result, while setters and void steps go through adel. The constructor
 * is private, so outside code gets an instance from Create. GetAmount and GetTotal are implemented
 * here: each reads slot 0 under its own lock and clears it to zero, so a stored value is handed
 * out only once.
 */
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;

internal sealed class ValueCache : IValueBuffer
{
    private static readonly IValueBuffer defaultInstance;
    private decimal[] amounts;
    private ValueHolder<long> totals;
    /// <summary>
    /// Guards totals for GetTotal; amounts has a separate lock, so the two read-and-clear methods
    /// never block each other.
    /// </summary>
    private readonly object totalsLock;
    private readonly object amountsLock;
    private ValueHolder<long> offsetValues;
    private readonly object offsetLock;
    /// <summary>
    /// The attribute records the decimal 100: scale 0, positive, with only the low word set to 100.
    /// </summary>
    [DecimalConstant(0, 0, (uint) 0, (uint) 0, (uint) 100)]
    private static readonly DecimalValue hundred;
    private ValueHolder<long> timestamps;
    private ValueHolder<long> sizes;
    private ValueHolder<int> indices;
    private object owner;
    private object tag;
    private ValueHolder<long> counters;
    private object handle;
    private ValueHolder<long> positions;
    private object positionLock;
    
    private ValueCache()
    {
        // The locks are readonly, so they can only be filled by ref here in the constructor; this
        // runs before Initialize so that step sees them assigned.
        InitializeFields(ref this.amounts, ref this.totals, ref this.totalsLock, ref this.amountsLock, ref this.offsetValues, ref this.offsetLock);
        this.Initialize();
    }

    [SpecialName]
    public long[] GetTimestamps()
    {
        // Casts the returned object to long[]; a value of any other type throws
        // InvalidCastException here.
        return (long[]) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "OltcajlGTp", new object[] { this });
    }

    private void SetTimestamps(long[] value)
    {
        // Private setters pass the instance and the new value as a two-element argument array.
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "a62LBjlGTn", new object[] { this, value });
    }

    [SpecialName]
    public long[] GetOffsets()
    {
        return (long[]) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "3p5P_jlGTp", new object[] { this });
    }

    private void SetOffsets(long[] value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "@cue2jlGTn", new object[] { this, value });
    }

    [SpecialName]
    public int[] GetIndices()
    {
        return (int[]) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "T',.njlGTl", new object[] { this });
    }

    private void SetIndices(int[] value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "iTK7\\jlGTm", new object[] { this, value });
    }

    [SpecialName]
    public object GetContext()
    {
        return EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "@HZ\\1jlGTm", new object[] { this });
    }

    private void SetContext(object value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "39T>]jlGT:", new object[] { this, value });
    }

    [SpecialName]
    public object GetOwner()
    {
        return EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "!pAV'jlGTm", new object[] { this });
    }

    private void SetOwner(object value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "_rp(>jlGT;", new object[] { this, value });
    }

    [SpecialName]
    public long[] GetSizes()
    {
        return (long[]) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "Vs!+\"jlGTq", new object[] { this });
    }

    private void SetSizes(long[] value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "!U&M&jlGTn", new object[] { this, value });
    }

    [SpecialName]
    public object GetTag()
    {
        return EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "Vs!+\"jlGT:", new object[] { this });
    }

    private void SetTag(object value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "MWa$ZjlGT;", new object[] { this, value });
    }

    [SpecialName]
    public long[] GetCounters()
    {
        return (long[]) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "9]tHqjlGTq", new object[] { this });
    }

    private void SetCounters(long[] value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "gum_WjlGTo", new object[] { this, value });
    }

    [SpecialName]
    public object GetHandle()
    {
        return EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "5j.1ejlGT:", new object[] { this });
    }

    private void SetHandle(object value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), ":$:QrjlGT;", new object[] { this, value });
    }

    private long GetPosition() => 
        ((long) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "qWHnujlGT8", new object[] { this }));

    private void SetPosition(long value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "\"R\"h)jlGT8", new object[] { this, value });
    }

    public void SetAmount(decimal value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "\"R\"h)jlGT9", new object[] { this, value });
    }

    public void SetOffset(long value)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "60I:fjlGT9", new object[] { this, value });
    }

    public void SetOffsetChecked(long value, bool bDisableSave)
    {
        // bDisableSave is passed through as the third argument, untouched here.
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "R-3MhjlGT6", new object[] { this, value, bDisableSave });
    }

    public void SetAmountChecked(decimal value, bool bDisableSave)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "0B_BTjlGT4", new object[] { this, value, bDisableSave });
    }

    public decimal GetAmount()
    {
        decimal num = 0M;
        object obj2 = this.amountsLock;
        bool lockTaken = false;
        try
        {
            // Same as a lock statement: Monitor.Exit runs in finally only when the lock was
            // actually taken.
            Monitor.Enter(obj2, ref lockTaken);
            // Reading and clearing in one locked step means two callers never both get the same
            // amount: with 12.5 stored, the first call returns 12.5 and the next returns 0 unless
            // something sets it again.
            num = this.amounts[0];
            this.amounts[0] = decimal.Zero;
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(obj2);
            }
        }
        return num;
    }

    public long GetTotal()
    {
        long num = 0L;
        lock (this.totalsLock)
        {
            // Same read-and-clear on slot 0 of the array afji returns, guarded by totalsLock.
            num = this.totals.afji()[0];
            this.totals.afji()[0] = 0L;
        }
        return num;
    }

    static ValueCache()
    {
        // Runs once, before the first use of Create or any instance.
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "6KdCgjlGTs", null);
    }
    public static IValueBuffer Create() => 
        ((IValueBuffer) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "#j:7-jlGTs", null));

    private static void InitializeFields(ref decimal[] A_0, ref ValueHolder<long> A_1, ref object A_2, ref object A_3, ref ValueHolder<long> A_4, ref object A_5)
    {
        // The ref arguments are copied into an array so the call can replace its elements.
        object[] localArgs = new object[] { A_0, A_1, A_2, A_3, A_4, A_5 };
        try
        {
            EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "!pAV'jlGTg", localArgs);
        }
        finally
        {
            // In finally, the array's contents are written back to the caller's fields even if the
            // call throws.
            A_0 = (decimal[]) localArgs[0];
            A_1 = (ValueHolder<long>) localArgs[1];
            A_2 = localArgs[2];
            A_3 = localArgs[3];
            A_4 = (ValueHolder<long>) localArgs[4];
            A_5 = localArgs[5];
        }
    }

    private void Initialize()
    {
        // Runs after InitializeFields with only the instance as argument.
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "V!$dtjlGTe", new object[] { this });
    }
}
