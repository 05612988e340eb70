/*
 * Holds a set of numeric buffers and per-instance lock objects. Almost every member forwards to
 * EmbeddedResourceLoader.GetInstance(), calling acrm when a value comes back and acoj when none
 * does, with GetResourceStream(), a fixed key string and an argument array whose first element is
 * usually this. The only logic written out here is GetScale and GetTotal, which each read element
 * 0 of a buffer under its own lock and reset it to zero. Construction must run InitializeFields
 * before Initialize.
 */
using System;

internal sealed class MeterState : IValueSet
{
    private static readonly IValueSet instance;

    private decimal[] scaleBuffer;

    private Buffer<long> totalBuffer;

    private readonly object totalLock;

    private readonly object scaleLock;

    private Buffer<long> counterBuffer;

    private readonly object counterLock;

    private static readonly Scale defaultScale;

    private Buffer<long> offsetBuffer;

    private Buffer<long> lengthBuffer;

    private Buffer<int> indexBuffer;

    private object secondValue;

    private object thirdValue;

    private Buffer<long> countBuffer;

    private object firstValue;

    private Buffer<long> keyBuffer;

    private object owner;

    private MeterState()
    {
        // InitializeFields runs first so the buffers and lock objects exist before Initialize is
        // handed this. Readonly fields can only be passed by ref inside a constructor, so this
        // call has to stay here.
        InitializeFields(ref scaleBuffer, ref totalBuffer, ref totalLock, ref scaleLock, ref counterBuffer, ref counterLock);
        Initialize();
    }

    static MeterState()
    {
        // The type initializer runs once before first use of MeterState and passes null rather
        // than an argument array.
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), ";5^1`V51$E", null);
    }

    public static IValueSet Create()
    {
        // Static factory that passes null arguments and casts the result to IValueSet, so a result
        // of another type throws InvalidCastException.
        return (IValueSet)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Q`$UQV51$F", null);
    }
    /// <summary>
    /// Each public getter passes only this to acrm and casts the result. A null result passes
    /// through the cast, but a value of the wrong type throws InvalidCastException.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetOffsets()
    {
        return (long[])EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "*2fR+V51$F", new object[] { this });
    }

    private void SetOffsets(long[] value)
    {
        // Each private setter sends this and the new value to acoj, with no checks made here.
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "d\\ik7V51$D", new object[2] { this, value });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetLengths()
    {
        return (long[])EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "M5R,CV51$C", new object[] { this });
    }

    private void SetLengths(long[] value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "EMoS+V51$D", new object[2] { this, value });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int[] GetIndices()
    {
        return (int[])EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "D5X/'V51$B", new object[] { this });
    }

    private void SetIndices(int[] value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "m&-VQV51\"9", new object[2] { this, value });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public object GetSecondValue()
    {
        return EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Co=&&V51\"9", new object[] { this });
    }

    private void SetSecondValue(object value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "LSpoAV51\"7", new object[2] { this, value });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public object GetThirdValue()
    {
        return EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Of+tKV51\":", new object[] { this });
    }

    private void SetThirdValue(object value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "cDRG3V51\"7", new object[2] { this, value });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetCounts()
    {
        return (long[])EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "18gnAV51$C", new object[] { this });
    }

    private void SetCounts(long[] value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "N2NGFV51$A", new object[2] { this, value });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public object GetFirstValue()
    {
        return EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "18gnAV51\":", new object[] { this });
    }

    private void SetFirstValue(object value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), ")5j7(V51\"7", new object[2] { this, value });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetKeys()
    {
        return (long[])EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ">Gn6jV51$C", new object[] { this });
    }

    private void SetKeys(long[] value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "/#T/:V51$A", new object[2] { this, value });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public object GetOwner()
    {
        return EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ":T't^V51\":", new object[] { this });
    }

    private void SetOwner(object value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "=JqpgV51\"7", new object[2] { this, value });
    }

    private long GetCounter()
    {
        // The result is unboxed to long, so a null or differently boxed result throws.
        return (long)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "aeto.V51\"8", new object[1] { this });
    }

    private void SetCounter(long value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "PGb1MV51\"5", new object[2] { this, value });
    }

    public void SetScale(decimal value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "PGb1MV51\"6", new object[2] { this, value });
    }

    public void SetTotal(long value)
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "9W+Y[V51\"5", new object[2] { this, value });
    }

    public void SetTotalChecked(long value, bool check)
    {
        // The check flag goes as the third argument; what it changes is decided inside acoj.
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "B;_N!V51\"6", new object[3] { this, value, check });
    }

    public void SetScaleChecked(decimal value, bool check)
    {
        // Same pattern as SetTotalChecked, but with a decimal value.
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "\\u2<tV51\"A", new object[3] { this, value, check });
    }

    public decimal GetScale()
    {
        // Read-and-reset: element 0 of scaleBuffer is returned and set to zero in one locked step.
        // For example, if it holds 2.5, the first call returns 2.5 and a second call returns 0
        // unless something stores a new value in between.
        decimal result = default(decimal);
        object obj = scaleLock;
        bool lockTaken = false;
        try
        {
            // Monitor.Enter with lockTaken means the finally block releases the lock only if it
            // was really acquired.
            System.Threading.Monitor.Enter(obj, ref lockTaken);
            result = scaleBuffer[0];
            scaleBuffer[0] = 0m;
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(obj);
            }
        }

        return result;
    }

    public long GetTotal()
    {
        long result = 0;
        // Uses totalLock, separate from scaleLock, so GetTotal and GetScale do not block each
        // other.
        lock (totalLock)
        {
            result = totalBuffer.acbs()[0];
            // acbs is called a second time to clear the slot, so the read and the reset both go
            // through the buffer it returns.
            totalBuffer.acbs()[0] = 0L;
        }

        return result;
    }

    private static void InitializeFields(ref decimal[] scales, ref Buffer<long> totals, ref object totalsLock, ref object scalesLock, ref Buffer<long> counters, ref object countersLock)
    {
        // The ref arguments are copied into an array because acoj takes an object array. The
        // values it leaves there are written back afterwards.
        object[] array = new object[6] { scales, totals, totalsLock, scalesLock, counters, countersLock };
        try
        {
            EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "Of+tKV51$:", array);
        }
        finally
        {
            // Copying back in finally means the fields are assigned even if acoj throws. In that
            // case they get whatever the array still holds.
            scales = (decimal[])array[0];
            totals = (Buffer<long>)array[1];
            totalsLock = array[2];
            scalesLock = array[3];
            counters = (Buffer<long>)array[4];
            countersLock = array[5];
        }
    }

    private void Initialize()
    {
        EmbeddedResourceLoader.GetInstance().acoj(EmbeddedResourceLoader.GetResourceStream(), "1T.\"BV51$G", new object[1] { this });
    }
}
