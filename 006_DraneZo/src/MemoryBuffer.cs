using System;
using System.IO;

/// <summary>
/// Owns a byte block of a fixed starting size, optionally pre-filled with one value, and exposes it
/// through indexers, stream read/write and block copies. Every member forwards to an inner
/// BinaryBuffer created by makeArray at construction. The size comes either from a rectangle's area
/// or from an explicit length. Disposing releases that inner buffer and clears the reference.
/// </summary>
internal sealed class MemoryBuffer : DisposableBase4, IBinaryBuffer, IBufferStream
{
    readonly long _length;
    readonly IntRect _array;
    readonly byte _fillValue;
    IBinaryBuffer _dataArray;

    public MemoryBuffer(IntRect array, byte fillValue)
    {
        // Normalizing first means the area below is computed from the rectangle's normalized width
        // and height, and that is the rectangle stored for GetSource.
        array.Normalize();
        // Casting to long before multiplying keeps the product out of int overflow: a 50,000 by
        // 50,000 rectangle gives 2,500,000,000 rather than a wrapped negative value.
        _length = (long)array.GetWidth() * array.GetHeight();
        _array = array;
        _fillValue = fillValue;
        makeArray();
    }

    public MemoryBuffer(long length, byte fillValue)
    {
        _length = length;
        // A buffer built from a plain length has no source rectangle, so GetSource returns an
        // empty one.
        _array = IntRect.CreateEmpty();
        _fillValue = fillValue;
        makeArray();
    }

    internal IntRect GetSource()
    {
        return _array;
    }

    #region implementation of IBinaryBuffer

    public int GetLength()
    {
        return _dataArray.GetLength();
    }

    public long GetLongLength()
    {
        return _dataArray.GetLongLength();
    }

    public byte this[int p]
    {
        get
        {
            return _dataArray[p];
        }
        set
        {
            _dataArray[p] = value;
        }
    }

    public byte this[long p]
    {
        get
        {
            return _dataArray[p];
        }
        set
        {
            _dataArray[p] = value;
        }
    }

    internal IBinaryBuffer GetBuffer()
    {
        return _dataArray;
    }

    internal byte[] ToByteArray()
    {
        // Returns null when the inner buffer is not a BinaryBuffer, instead of throwing.
        return (_dataArray as BinaryBuffer)?.GetData();
    }

    public static void CopyBlock(IBinaryBuffer sourceArray, long sourceIndex,
                                    IBinaryBuffer destinationArray, long destinationIndex,
                                    long length)
    {
        if (sourceArray == null)
        {
            throw new ArgumentNullException(StringDecoder2.DecodeString(1580340019));
        }

        if (destinationArray == null)
        {
            throw new ArgumentNullException(StringDecoder2.DecodeString(1580340164));
        }

        // A MemoryBuffer is unwrapped to its inner buffer so that the fast path below can see the
        // raw BinaryBuffer.
        if (sourceArray is MemoryBuffer)
            sourceArray = ((MemoryBuffer)sourceArray)._dataArray;
        if (destinationArray is MemoryBuffer)
            destinationArray = ((MemoryBuffer)destinationArray)._dataArray;

        var dest = destinationArray as BinaryBuffer;
        var surc = sourceArray as BinaryBuffer;
        // Only BinaryBuffer to BinaryBuffer copies are handled, as one Array.Copy over the backing
        // arrays, so bounds and overlap follow Array.Copy; any other pairing throws
        // NotSupportedException.
        if (dest != null && surc != null)
        {
            Array.Copy(surc.GetData(), sourceIndex, dest.GetData(), destinationIndex, length);
            return;
        }

        throw new NotSupportedException();
    }

    public static void CopyBlock(byte[] sourceArray, long sourceIndex, IBinaryBuffer destinationArray, long destinationIndex, long length)
    {
        // A raw array is wrapped so the main overload does the null checks and the copy; null
        // stays null, so the missing argument is still reported.
        CopyBlock(sourceArray != null ? new BinaryBuffer(sourceArray) : null, sourceIndex, destinationArray, destinationIndex, length);
    }

    public static void CopyBlock(IBinaryBuffer sourceArray, long sourceIndex, byte[] destinationArray, long destinationIndex, long length)
    {
        CopyBlock(sourceArray, sourceIndex, destinationArray != null ? new BinaryBuffer(destinationArray) : null, destinationIndex, length);
    }

    public void WriteTo(Stream outputStream)
    {
        // Writes the whole buffer, from index 0 for GetLength bytes.
        WriteRange(outputStream, 0L, GetLength());
    }

    public void WriteRange(Stream outputStream, long startIndex, long count)
    {
        _dataArray.WriteRange(outputStream, startIndex, count);
    }

    public int ReadRange(Stream inputStream, long startIndex, long count)
    {
        return _dataArray.ReadRange(inputStream, startIndex, count);
    }

    public void SetLength(int count)
    {
        // Asking for the current length does nothing; any other size casts the inner buffer to
        // BinaryBuffer and resizes it.
        if (count == GetLength())
            return;

        ((BinaryBuffer)_dataArray).Resize(count);
    }
    #endregion

    protected override void OnDisposing()
    {
        StreamHelper.DisposeIfDisposable(_dataArray);
        _dataArray = null;

        base.OnDisposing();
    }

    void makeArray()
    {
        // A negative length, such as one from a rectangle with a negative area, throws
        // OverflowException before anything is allocated.
        if (_length < 0)
            throw new OverflowException();

        IBinaryBuffer dataArray = new BinaryBuffer(new byte[_length]);
        // A new byte array already holds zeros, so the fill loop runs only for a non-zero fill
        // value; with fill 0xFF and length 4, every index from 0 to 3 is set to 0xFF.
        if (_fillValue != 0)
        {
            for (int i = 0; i < _length; i++)
                dataArray[i] = _fillValue;
        }

        _dataArray = dataArray;
    }
}
