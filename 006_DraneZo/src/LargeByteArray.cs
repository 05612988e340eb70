/*
 * Wraps one inner storage built over a byte array. The array is sized either from a source's two
 * factors or from a given length, and filled with a non-zero byte when one is given. Indexers,
 * size queries and stream copies all forward to that inner storage. The static CopyBlock overloads
 * unwrap LargeByteArray wrappers and raw arrays so that two array-backed storages can be copied
 * with Array.Copy. ReleaseResources disposes the storage and clears the field.
 */
using System;

internal sealed class LargeByteArray : BaseStorage, IByteStorage, IMetricSource
{
    private readonly long length;
    private readonly ByteSource source;
    private readonly byte fillValue;
    private IByteStorage storage;

    public LargeByteArray(ByteSource source, byte fillValue)
    {
        // bmes() runs on the source before its two factors are read.
        source.bmes();
        // Both factors are widened to long before multiplying, so the product uses 64-bit
        // arithmetic; factors 3 and 4 give a 12-byte array.
        length = (long)source.bmec() * (long)source.bmee();
        this.source = source;
        this.fillValue = fillValue;
        // Allocate reads length and fillValue, so it has to run after both fields are assigned.
        Allocate();
    }

    public LargeByteArray(long length, byte fillValue)
    {
        this.length = length;
        source = ByteSource.bmdx();
        this.fillValue = fillValue;
        Allocate();
    }

    internal ByteSource GetSource()
    {
        return source;
    }

    public int __n56768bfee35fe169aed4746b()
    {
        return storage.__n56768bfee35fe169aed4746b();
    }

    public long GetTotal()
    {
        return storage.GetTotal();
    }

    [System.Runtime.CompilerServices.IndexerName("hogh")]
    public byte this[int index]
    {
        get { return storage[index]; }
        set { storage[index] = value; }
    }

    [System.Runtime.CompilerServices.IndexerName("hogh")]
    public byte this[long index]
    {
        get { return storage[index]; }
        set { storage[index] = value; }
    }

    internal IByteStorage GetStorage()
    {
        return storage;
    }

    /// <summary>
    /// Returns the array only when storage is an ArrayByteStorage; otherwise, including after
    /// ReleaseResources has set storage to null, it returns null.
    /// </summary>
    internal byte[] ToByteArray()
    {
        if (storage is ArrayByteStorage arrayStorage)
        {
            return arrayStorage.bbdp();
        }

        return null;
    }

    public static void CopyBlock(IByteStorage source, long sourceIndex, IByteStorage destination, long destinationIndex, long length)
    {
        if (source == null)
        {
            throw new System.ArgumentNullException(ResourceStrings.gjzz(1336548311));
        }

        if (destination == null)
        {
            throw new System.ArgumentNullException(ResourceStrings.gjzz(1336548314));
        }

        // Wrappers are unwrapped one level so the type test below sees the inner storage.
        if (source is LargeByteArray)
        {
            source = ((LargeByteArray)source).storage;
        }

        if (destination is LargeByteArray)
        {
            destination = ((LargeByteArray)destination).storage;
        }

        // Only an array-to-array pair is handled; Array.Copy does the bounds checks and throws on
        // ranges outside either array.
        if (source is ArrayByteStorage && destination is ArrayByteStorage)
        {
            System.Array.Copy(((ArrayByteStorage)source).bbdp(), sourceIndex, ((ArrayByteStorage)destination).bbdp(), destinationIndex, length);
            return;
        }

        throw new System.NotSupportedException();
    }

    public static void CopyBlock(byte[] source, long sourceIndex, IByteStorage destination, long destinationIndex, long length)
    {
        // A null array stays null, so the main overload still raises ArgumentNullException.
        CopyBlock((IByteStorage)(source != null ? new ArrayByteStorage(source) : null), sourceIndex, destination, destinationIndex, length);
    }

    public static void CopyBlock(IByteStorage source, long sourceIndex, byte[] destination, long destinationIndex, long length)
    {
        CopyBlock(source, sourceIndex, (IByteStorage)(destination != null ? new ArrayByteStorage(destination) : null), destinationIndex, length);
    }

    public void CopyFrom(System.IO.Stream stream)
    {
        // Copies from offset 0 for the count that __n56768bfee35fe169aed4746b() reports.
        CopyRange(stream, 0, __n56768bfee35fe169aed4746b());
    }

    public void CopyRange(System.IO.Stream stream, long offset, long count)
    {
        storage.CopyRange(stream, offset, count);
    }

    public int ReadRange(System.IO.Stream stream, long offset, long count)
    {
        return storage.ReadRange(stream, offset, count);
    }

    public void SetCapacity(int capacity)
    {
        // An unchanged capacity returns early; any other value is passed to bbdq on the storage
        // cast to ArrayByteStorage.
        if (capacity == __n56768bfee35fe169aed4746b())
        {
            return;
        }

        ((ArrayByteStorage)storage).bbdq(capacity);
    }

    protected override void ReleaseResources()
    {
        // The storage is disposed before the field is cleared, and the base release runs last.
        DisposeHelper.fule(storage);
        storage = null;
        base.ReleaseResources();
    }

    private void Allocate()
    {
        // A negative length is rejected before any array is created.
        if (length < 0)
        {
            throw new OverflowException();
        }

        IByteStorage buffer = new ArrayByteStorage(new byte[length]);

        // New byte arrays already start zeroed, so the fill loop runs only for a non-zero
        // fillValue.
        if (!Equals(fillValue, (byte)0))
        {
            for (var i = 0; i < length; i++)
            {
                buffer[i] = fillValue;
            }
        }

        storage = buffer;
    }
}
