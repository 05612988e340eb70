/// <summary>
/// Implements a Array like indexable collection of <see cref="int"/> values.
/// </summary>
internal sealed class LargeArray :DisposableBase4, IIndexedValues, IBufferStream
{
    /// <summary>
    /// Element count: width times height for the rect constructor, otherwise the size passed in.
    /// </summary>
    private readonly long length;
    private readonly IntRect bounds;
    private readonly int initialValue;
    private IIndexedValues storage;

    /// <summary>
    /// Initializes a new instance of the LargeArray class.
    /// </summary>
    public LargeArray(IntRect rect, int value)
    {
        rect.Normalize();
        // Both factors are widened to long before multiplying, so a 50000 by 50000 rect gives
        // 2,500,000,000 instead of overflowing int.
        length = (long)rect.GetWidth() * (long)rect.GetHeight();
        bounds = rect;
        initialValue = value;
        Allocate();
    }

    /// <summary>
    /// Initializes a new instance of the LargeArray class.
    /// </summary>
    public LargeArray(long size, int value)
    {
        length = size;
        bounds = IntRect.bzvh();
        initialValue = value;
        Allocate();
    }

    internal IntRect GetBacking()
    {
        return bounds;
    }

    public int this[int index]
    {
        get => storage[index];
        set => storage[index] = value;
    }

    public int this[long index]
    {
        get => storage[index];
        set => storage[index] = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long GetLongLength()
    {
        return storage.GetLongLength();
    }

    internal IIndexedValues GetStorage()
    {
        return storage;
    }

    internal int[] ToArray()
    {
        // Returns the backing int array only when storage is an fbq; any other storage type gives
        // null.
        return (storage as fbq)?.bzva();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetLength()
    {
        return storage.GetLength();
    }

    public static void CopyTo(IIndexedValues source, long sourceIndex, IIndexedValues destination, long destinationIndex, long count)
    {
        if (source == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580340199));
        }

        if (destination == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580340216));
        }

        // LargeArray arguments are unwrapped to their storage, and after that both sides must be
        // fbq for Array.Copy to run; otherwise NotSupportedException is thrown.
        if (source is LargeArray sourceArray)
        {
            source = sourceArray.storage;
        }

        if (destination is LargeArray destinationArray)
        {
            destination = destinationArray.storage;
        }

        if (source is fbq sourceValues && destination is fbq destinationValues)
        {
            System.Array.Copy(sourceValues.bzva(), sourceIndex, destinationValues.bzva(), destinationIndex, count);
        }
        else
        {
            throw new System.NotSupportedException();
        }
    }

    public static void CopyTo(int[] source, long sourceIndex, IIndexedValues destination, long destinationIndex, long count)
    {
        // A null array is passed on as null so the main overload raises ArgumentNullException; a
        // non-null array is wrapped in fbq.
        CopyTo(source != null ? new fbq(source) : null, sourceIndex, destination, destinationIndex, count);
    }

    public static void CopyTo(IIndexedValues source, long sourceIndex, int[] destination, long destinationIndex, long count)
    {
        CopyTo(source, sourceIndex, destination != null ? new fbq(destination) : null, destinationIndex, count);
    }

    public System.Collections.Generic.IEnumerable<SegmentInfo3> Enumerate(bool flag)
    {
        // Covers the whole collection, from index 0 for length elements, with includeEnd set to
        // true.
        return Enumerate(0L, length, flag, true);
    }

    public System.Collections.Generic.IEnumerable<SegmentInfo3> Enumerate(long start, long count, bool flag, bool includeEnd)
    {
        // Storage is null after disposal, so enumerating a disposed instance throws
        // ArgumentException here.
        if (storage == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580340109));
        }

        StreamHelper.ValidateRange(storage, start, count);
        return new RangeEnumerator(storage, GetBacking(), start, count, flag, includeEnd);
    }

    protected override void OnDisposing()
    {
        StreamHelper.DisposeIfDisposable(storage);
        // Clearing the reference is what makes the null check in Enumerate reject use after
        // disposal.
        storage = null;
        base.OnDisposing();
    }

    private void Allocate()
    {
        // A negative length, such as a negative size argument, throws OverflowException before any
        // array is allocated.
        if (length < 0)
        {
            throw new System.OverflowException();
        }

        IIndexedValues values = new fbq(new int[length]);
        // A new int array already holds zeros, so the fill loop runs only for a non-zero initial
        // value.
        if (!Equals(initialValue, 0))
        {
            for (int index = 0; index < length; index++)
            {
                values[index] = initialValue;
            }
        }

        storage = values;
    }
}
