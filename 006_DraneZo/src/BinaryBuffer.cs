/*
 * Wraps a caller-supplied byte array as a resizable buffer that can be indexed, written to a
 * stream whole or by range, and filled from a stream. The array is stored by reference, not
 * copied, so the caller, the indexer and GetData all share the same storage until disposal drops
 * it.
 */
using System;
using System.IO;

internal sealed class BinaryBuffer : DisposableBase4, IBinaryBuffer, IBufferStream
{
    #region Fields - Private

    private byte[] _data;

    #endregion
    #region Constructors

    public BinaryBuffer(byte[] data)
    {
        if (data == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580339820));
        }
        this._data = data;
    }
    #endregion
    #region Methods - Internal

    internal byte[] GetData()
    {
        return this._data;
    }

    public int Length
    {
        get { return this._data.Length; }
    }

    public long LongLength
    {
        get { return this._data.Length; }
    }
    #endregion
    #region Methods - Public

    public byte this[int index]
    {
        get { return this._data[index]; }
        set { this._data[index] = value; }
    }

    public byte this[long index]
    {
        get { return this._data[index]; }
    }
    public void WriteTo(Stream outputStream)
    {
        WriteRange(outputStream, 0L, (long)this.Length);
    }
    /// <summary>
    /// Offset and count are narrowed to int, so both must fit in int range and lie inside the
    /// array.
    /// </summary>
    public void WriteRange(Stream outputStream, long offset, long dif)
    {
        outputStream.Write(this._data, (int)offset, (int)dif);
    }
    public int ReadRange(Stream inputStream, long offset, long dif)
    {
        return inputStream.Read(this._data, (int)offset, (int)dif);
    }

    /// <summary>
    /// Equal lengths return early so the array handed out by GetData stays current; any real resize
    /// swaps in a new array.
    /// </summary>
    public void Resize(int newLength)
    {
        if (newLength == _data.Length)
        {
            return;
        }
        Array.Resize(ref _data, newLength);
    }
    #endregion

    #region Methods - Overridden

    protected override void OnDisposing()
    {
        this._data = null;
        base.OnDisposing();
    }
    #endregion
}
