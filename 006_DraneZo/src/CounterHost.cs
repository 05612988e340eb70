/*
 * Holds a decimal slot and long slots behind locks, and routes nearly all of its behaviour through
 * a ResourceInvoker obtained from ResourceHost. Each forwarding method packs this instance and its
 * arguments into an object array. It hands that array, with the stream from ResourceHost.ayuq and
 * a fixed string key, to hejb when a result is expected, or to heeh otherwise. Construction fills
 * the buffers and lock objects through InitializeFields before Initialize runs. Apart from the
 * copy-back in InitializeFields, TakeDecimal and TakeLong are the only members that work on fields
 * directly: each reads slot 0 and clears it in one locked step.
 */
using System.IO;

internal sealed class CounterHost : IValueBuffer
{
    private static readonly IValueBuffer Instance;
    /// <summary>
    /// Only slot 0 is read and cleared in this class; the array itself is supplied by
    /// InitializeFields.
    /// </summary>
    private decimal[] decimalValues;
    /// <summary>
    /// Read through abpu() in TakeLong under structuresSyncRoot and assigned only by
    /// InitializeFields.
    /// </summary>
    private Slot2<long> structures;
    /// <summary>
    /// Lock objects for TakeLong and TakeDecimal, assigned only via InitializeFields; lock on a
    /// null reference throws ArgumentNullException, so both must be non-null before either Take
    /// method runs.
    /// </summary>
    private readonly object structuresSyncRoot;
    private readonly object decimalSyncRoot;
    private Slot2<long> codes;
    private readonly object generalSyncRoot;
    private static readonly DecimalScale Scale;
    private Slot2<long> firstLongSlot;
    private Slot2<long> secondLongSlot;
    private Slot2<int> intSlot;
    private object firstState;
    private object secondState;

    /// <summary>
    /// InitializeFields must run first because it supplies the arrays and lock objects; Initialize
    /// then receives the instance with those fields already set.
    /// </summary>
    private CounterHost()
    {
        InitializeFields(ref this.decimalValues, ref this.structures, ref this.structuresSyncRoot, ref this.decimalSyncRoot, ref this.codes, ref this.generalSyncRoot);
        this.Initialize();
    }

    /// <summary>
    /// Runs once, before the first instance is created or a static member is used, issuing a single
    /// heeh call with a null argument array.
    /// </summary>
    static CounterHost()
    {
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, "ET?6EiS`a%", null);
    }

    /// <summary>
    /// The constructor is private, so callers get instances only from the hejb result cast to
    /// IValueBuffer; a non-null result of another type makes the cast throw InvalidCastException.
    /// </summary>
    public static IValueBuffer Create()
    {
        return (IValueBuffer)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "5NCqhiS`a%", null);
    }

    /// <summary>
    /// Each public accessor passes only this and casts the hejb result; each private setter below
    /// passes this plus the new value to heeh under its own key.
    /// </summary>
    public long[] LongValues()
    {
        object[] args = new object[] { this };
        return (long[])ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "K]D7XiS``?", args);
    }

    private void SetLongValues(long[] values)
    {
        object[] args = new object[] { this, values };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, "W8m('iS``@", args);
    }

    public long[] LongBuffer()
    {
        object[] args = new object[] { this };
        return (long[])ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), ".HBURiS``?", args);
    }

    private void SetLongBuffer(long[] values)
    {
        object[] args = new object[] { this, values };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, ":ZLX#iS``@", args);
    }

    public int[] IntValues()
    {
        object[] args = new object[] { this };
        return (int[])ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "&``':iS``=", args);
    }

    private void SetIntValues(int[] values)
    {
        object[] args = new object[] { this, values };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, "OQ5NdiS``>", args);
    }

    public object SyncObject()
    {
        object[] args = new object[] { this };
        return ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "&EDs9iS``>", args);
    }

    private void SetSyncObject(object value)
    {
        object[] args = new object[] { this, value };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, "IH0MQiS``C", args);
    }

    public object StateBuffer()
    {
        object[] args = new object[] { this };
        return ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "^#S;<iS``C", args);
    }

    private void SetStateBuffer(object value)
    {
        object[] args = new object[] { this, value };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, "\"QS\\-iS``C", args);
    }

    /// <summary>
    /// The cast unboxes the hejb result, so a null result throws NullReferenceException and a boxed
    /// value of another type throws InvalidCastException.
    /// </summary>
    private long GetCounter()
    {
        object[] args = new object[] { this };
        return (long)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "^#S;<iS``D", args);
    }

    private void SetCounter(long value)
    {
        // The long is boxed into the argument array, so heeh receives a copy of the value rather
        // than a reference to any field.
        object[] args = new object[] { this, value };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, "a5c@FiS``A", args);
    }

    public void SetDecimal(decimal value)
    {
        object[] args = new object[] { this, value };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, "a5c@FiS``B", args);
    }

    public void SetLong(long value)
    {
        object[] args = new object[] { this, value };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, "3902aiS``A", args);
    }

    /// <summary>
    /// The flag travels as a third boxed element, and this overload uses a different key from the
    /// one-argument overload, so the two are separate entry points rather than one calling the
    /// other.
    /// </summary>
    public void SetLong(long value, bool flag)
    {
        object[] args = new object[] { this, value, flag };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, ";rd''iS``B", args);
    }

    public void SetDecimal(decimal value, bool flag)
    {
        object[] args = new object[] { this, value, flag };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        invoker.heeh(stream, ")WU#CiS``H", args);
    }

    /// <summary>
    /// Read and reset happen together under decimalSyncRoot, so two concurrent callers never both
    /// get the same value: if slot 0 holds 5.25, the first caller gets 5.25 and the second gets 0.
    /// </summary>
    public decimal TakeDecimal()
    {
        decimal value = default(decimal);
        lock (decimalSyncRoot)
        {
            value = this.decimalValues[0];
            this.decimalValues[0] = default(decimal);
        }

        return value;
    }

    /// <summary>
    /// abpu() is called twice inside the lock, once to read and once to clear; both calls must
    /// reach the same array for the clear to affect the value just read.
    /// </summary>
    public long TakeLong()
    {
        long value = 0;
        lock (structuresSyncRoot)
        {
            value = structures.abpu()[0];
            structures.abpu()[0] = 0L;
        }

        return value;
    }

    /// <summary>
    /// The six fields are passed by ref so the constructor can assign the readonly ones. Their
    /// current values go in as array elements, and the finally block copies back whatever the
    /// invoker left in each element, even if heeh throws. An element of the wrong type makes the
    /// copy-back throw InvalidCastException.
    /// </summary>
    private static void InitializeFields(ref decimal[] decimalValues, ref Slot2<long> structures, ref object structuresSyncRoot, ref object decimalSyncRoot, ref Slot2<long> codes, ref object generalSyncRoot)
    {
        object[] args = new object[] { decimalValues, structures, structuresSyncRoot, decimalSyncRoot, codes, generalSyncRoot };
        ResourceInvoker invoker = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        Stream stream = ResourceHost.ayuq();
        try
        {
            invoker.heeh(stream, "YN+g.iS`a&", args);
        }
        finally
        {
            // The order here must match the args layout above; changing only one of the two shifts
            // values into the wrong fields.
            decimalValues = (decimal[])args[0];
            structures = (Slot2<long>)args[1];
            structuresSyncRoot = args[2];
            decimalSyncRoot = args[3];
            codes = (Slot2<long>)args[4];
            generalSyncRoot = args[5];
        }
    }

    private void Initialize()
    {
        object[] args = new object[] { this };
        ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().heeh(ResourceHost.ayuq(), "=6&K+iS`a'", args);
    }
}
