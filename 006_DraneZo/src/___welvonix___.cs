/*
 * Holds three unrelated pieces. ProviderEntry is a binding entry that keeps a key and a context
 * and sets its label from a generated id. SyncDictionary is a dictionary whose every operation
 * runs under a shared reader-writer lock, and its key and value views share that same lock.
 * MetricsState sends nearly every read and write through EmbeddedResources.GetInvoker(), passing
 * the resource stream, a string key and an argument array that starts with the instance. Only its
 * two Take methods work directly on local buffers, each under its own lock object.
 */
using System.Collections;
using System.Security;

/// <summary>
/// Stores the constructor's name as Key and the given context as Context; Label is set only when
/// ComputeLabel runs.
/// </summary>
internal sealed class ProviderEntry : BindingBase
{
    public ProviderEntry(string name, RequestContext2 context)
    {
        Key = name;
        Context = context;
    }

    public override void ComputeLabel()
    {
        // The id comes from IdGenerator.NextId with this entry as the argument, and Label holds
        // its decimal text, so an id of 42 gives the label "42".
        int id = IdGenerator.NextId(this);
        Label = id.ToString();
    }

    /// <summary>
    /// The body is empty and does not call the base, so configuring leaves Key, Context and Label
    /// unchanged and keeps the context passed to the constructor.
    /// </summary>
    public override void Configure(RequestContext2 context)
    {
    }
}

/// <summary>
/// Each public member takes syncLock in read mode for lookups or write mode for changes, then
/// releases it in a finally block, so a throwing dictionary call never leaves the lock held.
/// </summary>
internal sealed class SyncDictionary<TKey, TValue> : LockedCollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
    protected System.Collections.Generic.Dictionary<TKey, TValue> dictionary;

    /// <summary>
    /// The lock allows recursion, so a thread that already holds it can enter again, for example
    /// while enumerating a locked view and calling back into this dictionary.
    /// </summary>
    public SyncDictionary() : base(new System.Collections.Generic.Dictionary<TKey, TValue>(), new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion))
    {
        // The cast goes through object because innerCollection is typed by the base class; if the
        // stored collection is not a Dictionary of these types, it throws InvalidCastException.
        dictionary = (System.Collections.Generic.Dictionary<TKey, TValue>)(object)innerCollection;
    }

    public SyncDictionary(int capacity) : base(new System.Collections.Generic.Dictionary<TKey, TValue>(capacity), new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion))
    {
        dictionary = (System.Collections.Generic.Dictionary<TKey, TValue>)(object)innerCollection;
    }

    /// <summary>
    /// The passed map becomes the inner collection directly, so the cast in the body succeeds only
    /// if the map is itself a Dictionary of the same key and value types.
    /// </summary>
    public SyncDictionary(NameIndexedMap<TKey, TValue> map) : base(map, new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion))
    {
        dictionary = (System.Collections.Generic.Dictionary<TKey, TValue>)(object)innerCollection;
    }

    public TValue this[TKey key]
    {
        // A missing key does not throw: TryGetValue leaves value at its default, so the getter
        // returns null for reference types or 0 for an int value.
        get
        {
            syncLock.EnterReadLock();
            try
            {
                TValue value;
                dictionary.TryGetValue(key, out value);
                return value;
            }
            finally
            {
                syncLock.ExitReadLock();
            }
        }
        // Assigning through the indexer inserts a new key or overwrites an existing one, unlike
        // Add.
        set
        {
            syncLock.EnterWriteLock();
            try
            {
                dictionary[key] = value;
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }
    }

    public void Add(TKey key, TValue value)
    {
        syncLock.EnterWriteLock();
        try
        {
            // Dictionary.Add throws ArgumentException when the key already exists, and the finally
            // block still releases the write lock.
            dictionary.Add(key, value);
        }
        finally
        {
            syncLock.ExitWriteLock();
        }
    }

    public bool ContainsKey(TKey key)
    {
        syncLock.EnterReadLock();
        try
        {
            return dictionary.ContainsKey(key);
        }
        finally
        {
            syncLock.ExitReadLock();
        }
    }

    public bool ContainsValue(TValue value)
    {
        syncLock.EnterReadLock();
        try
        {
            return dictionary.ContainsValue(value);
        }
        finally
        {
            syncLock.ExitReadLock();
        }
    }

    public bool Remove(TKey key)
    {
        syncLock.EnterWriteLock();
        try
        {
            // Returns false when the key was not present, which leaves the dictionary unchanged.
            return dictionary.Remove(key);
        }
        finally
        {
            syncLock.ExitWriteLock();
        }
    }

    public System.Collections.Generic.ICollection<TKey> Keys()
    {
        // Wraps the live key view rather than a snapshot, with the same lock object, so access
        // through it is serialized with writes to this dictionary.
        return new LockedCollection<TKey>(dictionary.Keys, syncLock);
    }

    public System.Collections.Generic.ICollection<TValue> Values()
    {
        return new LockedCollection<TValue>(dictionary.Values, syncLock);
    }

    public bool TryGetValue(TKey key, out TValue value)
    {
        syncLock.EnterReadLock();
        try
        {
            // Returns false and leaves value at its default when the key is absent.
            return dictionary.TryGetValue(key, out value);
        }
        finally
        {
            syncLock.ExitReadLock();
        }
    }
}

internal sealed class MetricsState : IVariantValue
{
    private static readonly IVariantValue instance;

    private decimal[] scaleTotals;

    private ValueBuffer<long> countBuffer;

    private readonly object countLock;

    private readonly object scaleLock;

    private ValueBuffer<long> totalsBuffer;

    private readonly object totalsLock;

    [System.Runtime.CompilerServices.DecimalConstant(0, 0, 0u, 0u, 100u)]
    private static readonly ScaleFactor percentFactor;

    private ValueBuffer<long> hitsBuffer;

    private ValueBuffer<long> peaksBuffer;

    private ValueBuffer<int> flagsBuffer;

    private object tag;

    private object label;

    private ValueBuffer<long> minimaBuffer;

    private object owner;

    private ValueBuffer<long> extraBuffer;

    private object source;

    /// <summary>
    /// Field setup must come before Initialize, because the lock objects and buffers are null until
    /// InitializeFields copies them back.
    /// </summary>
    private MetricsState()
    {
        InitializeFields(ref scaleTotals, ref countBuffer, ref countLock, ref scaleLock, ref totalsBuffer, ref totalsLock);
        Initialize();
    }

    static MetricsState()
    {
        // Runs once before the type is first used, through the same invoker and resource stream as
        // the instance members.
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "M*t-78OuKP", null);
    }

    public static IVariantValue Create()
    {
        // No instance is built here; the result of Evaluate is cast to IVariantValue, which throws
        // InvalidCastException if the returned object does not implement it.
        return (IVariantValue)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "7mp-J8OuKQ", null);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] ReadHits()
    {
        // Each public Read method packs only this into the argument array, and each private Set
        // method packs this followed by the new value. Each passes a different string key to the
        // invoker and casts the result to the declared return type.
        object[] args = new object[1] { this };
        return (long[])EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "gdFq58OuKQ", args);
    }

    private void SetHits(long[] value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "$:IZb8OuKO", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] ReadTotals()
    {
        object[] args = new object[1] { this };
        return (long[])EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "Ys_A_8OuKQ", args);
    }

    private void SetTotals(long[] value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "ksS<B8OuKO", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int[] ReadFlags()
    {
        object[] args = new object[1] { this };
        return (int[])EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "m6j`F8OuKU", args);
    }

    private void SetFlags(int[] value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "Cd_&o8OuKR", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object ReadTag()
    {
        object[] args = new object[1] { this };
        return EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "lpOWE8OuKR", args);
    }

    private void SetTag(object value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "[mX\"e8OuKS", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object ReadLabel()
    {
        object[] args = new object[1] { this };
        return EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "8OQ?L8OuKS", args);
    }

    private void SetLabel(object value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "%Ra)f8OuKh", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] ReadPeaks()
    {
        object[] args = new object[1] { this };
        return (long[])EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), ".R['-8OuKN", args);
    }

    private void SetPeaks(long[] value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "9LMZO8OuKT", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object ReadOwner()
    {
        object[] args = new object[1] { this };
        return EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), ".R['-8OuKS", args);
    }

    private void SetOwner(object value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "_*h'o8OuKh", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] ReadMinima()
    {
        object[] args = new object[1] { this };
        return (long[])EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "K1&L18OuKN", args);
    }

    private void SetMinima(long[] value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "'1>Vk8OuKT", args);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object ReadSource()
    {
        object[] args = new object[1] { this };
        return EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "O$lc=8OuKS", args);
    }

    private void SetSource(object value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "J4*1.8OuKh", args);
    }

    private long GetTotalCount()
    {
        object[] args = new object[1] { this };
        // The cast unboxes, so the invoker has to return a boxed long; a boxed int would throw
        // InvalidCastException.
        return (long)EmbeddedResources.GetInvoker().Evaluate(EmbeddedResources.GetResourceStream(), "EC<St8OuKi", args);
    }

    private void SetTotalCount(long value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "912QN8OuKf", args);
    }

    public void WriteScale(decimal value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "912QN8OuKg", args);
    }

    public void WriteCount(long value)
    {
        object[] args = new object[2] { this, value };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "N'pH:8OuKf", args);
    }

    public void WriteCount(long value, bool flag)
    {
        // This overload adds the bool as a third argument and uses a different key from the
        // single-argument WriteCount.
        object[] args = new object[3] { this, value, flag };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "f0iD08OuKg", args);
    }

    public void WriteScale(decimal value, bool flag)
    {
        object[] args = new object[3] { this, value, flag };
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), "U-qdP8OuKm", args);
    }

    /// <summary>
    /// Reads and resets in one step under scaleLock, so two callers never receive the same amount.
    /// If scaleTotals[0] holds 12.5, the first call returns 12.5 and the next returns 0.
    /// </summary>
    public decimal TakeScale()
    {
        decimal result = default(decimal);
        lock (scaleLock)
        {
            result = scaleTotals[0];
            scaleTotals[0] = default(decimal);
        }

        return result;
    }

    /// <summary>
    /// Works like TakeScale on the first slot of countBuffer, guarded by countLock. A stored 7 is
    /// returned once, and the slot is left at 0.
    /// </summary>
    public long TakeCount()
    {
        long result = 0L;
        lock (countLock)
        {
            result = countBuffer.GetBuffer()[0];
            countBuffer.GetBuffer()[0] = 0L;
        }

        return result;
    }

    private static void InitializeFields(ref decimal[] scales, ref ValueBuffer<long> counts, ref object countSync, ref object scaleSync, ref ValueBuffer<long> totals, ref object totalsSync)
    {
        // The invoker can only change the array's elements, not the caller's variables, so the six
        // values travel in an object array and are read back afterwards.
        object[] array = new object[6] { scales, counts, countSync, scaleSync, totals, totalsSync };
        System.IO.Stream stream = EmbeddedResources.GetResourceStream();
        try
        {
            EmbeddedResources.GetInvoker().Execute(stream, "YXD8^8OuK\\", array);
        }
        finally
        {
            // The copy-back sits in finally, so the ref fields receive whatever the array holds
            // even when Execute throws; the casts then throw if an element has the wrong type.
            scales = (decimal[])array[0];
            counts = (ValueBuffer<long>)array[1];
            countSync = array[2];
            scaleSync = array[3];
            totals = (ValueBuffer<long>)array[4];
            totalsSync = array[5];
        }
    }

    private void Initialize()
    {
        object[] args = new object[1] { this };
        // Runs after the fields have been assigned and passes only the instance, so it depends on
        // those buffers and locks already being in place.
        EmbeddedResources.GetInvoker().Execute(EmbeddedResources.GetResourceStream(), ".n!0.8OuKZ", args);
    }
}
