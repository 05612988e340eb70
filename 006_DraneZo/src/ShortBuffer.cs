/*
 * Wraps a caller-supplied short array as an indexable buffer with int and long indexers and
 * counts. Resize grows or shrinks the array, and disposing drops the reference to it.
 */
using System;

internal sealed class ShortBuffer : DisposableBase4, IShortIndexer, IBufferStream {
    private short[] values;

    public ShortBuffer(short[] values) {
        if (values == null) {
            throw new System.ArgumentNullException(StringDecoder2.DecodeString(1580339727));
        }
        this.values = values;
    }

    internal short[] GetBuffer() {
        return values;
    }

    public int ItemCount() {
        return values.Length;
    }

    public long LongItemCount() {
        return values.Length;
    }

    public short this[int index] {
        get { return values[index]; }
        set { values[index] = value; }
    }

    public short this[long index] {
        get { return values[index]; }
    }

    /// <summary>
    /// Array.Resize allocates a new array and copies into it, so the wrapped array is replaced and
    /// an array returned earlier by GetBuffer no longer sees writes. An equal size skips the copy.
    /// </summary>
    public void Resize(int size) {
        if (size == values.Length) {
            return;
        }
        System.Array.Resize<short>(ref values, size);
    }

    /// <summary>
    /// After this, values is null, so the counts, the indexers and Resize throw
    /// NullReferenceException, and GetBuffer returns null.
    /// </summary>
    protected override void OnDisposing() {
        values = null;
        base.OnDisposing();
    }
}
