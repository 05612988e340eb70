/*
 * Exposes a caller-supplied float array as an indexable, resizable sequence. The constructor
 * stores the reference without copying, so indexer writes show in the caller's array.
 */
using System;

internal sealed class FloatBuffer : DisposableBase, IFloatSequence, IIndexedCollection2
{
    private float[] items;

    public FloatBuffer(float[] items)
    {
        if (items == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844909134));
        }

        this.items = items;
    }

    internal float[] GetItems()
    {
        return items;
    }

    public int GetLength()
    {
        return items.Length;
    }

    public long GetLongLength()
    {
        return items.Length;
    }

    public float this[int index]
    {
        get { return items[index]; }
        set { items[index] = value; }
    }

    public float this[long index]
    {
        get { return items[index]; }
    }

    public void Resize(int length)
    {
        if (length == items.Length)
        {
            return;
        }

        // Array.Resize allocates a new array when the length differs, so arrays taken earlier from
        // GetItems stop tracking this buffer.
        Array.Resize(ref items, length);
    }

    protected override void DisposeManaged()
    {
        items = null;
        base.DisposeManaged();
    }
}
