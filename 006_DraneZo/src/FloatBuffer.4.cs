/*
 * Wraps a caller's float array by reference, giving its lengths, indexed access and resizing, so
 * writes show in the caller's array until Resize replaces it.
 */
using System;

internal sealed class FloatBuffer : ByteSource, IFloatVector, IByteBuffer2
{
    private float[] data;

    public FloatBuffer(float[] values)
    {
        if (values == null)
        {
            throw new ArgumentNullException(StringTable2.GetString2(-1499898302));
        }
        data = values;
    }

    internal float[] GetArray()
    {
        return data;
    }

    public int Length
    {
        get { return data.Length; }
    }

    public long LongLength
    {
        get { return data.Length; }
    }

    public float this[int index]
    {
        get { return data[index]; }
        set { data[index] = value; }
    }

    public float this[long index]
    {
        get { return data[index]; }
    }

    /// <summary>
    /// Equal length returns early, keeping the array shared; otherwise Array.Resize copies into a
    /// new truncated or zero-padded array.
    /// </summary>
    public void Resize(int newLength)
    {
        if (newLength == data.Length)
        {
            return;
        }
        Array.Resize<float>(ref data, newLength);
    }

    /// <summary>
    /// Afterwards Length and the indexers throw, since data is null.
    /// </summary>
    protected override void ReleaseResources()
    {
        data = null;
        base.ReleaseResources();
    }
}
