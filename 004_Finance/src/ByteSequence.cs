/*
 * Keeps a list of bytes in stored form. WriteByte passes each value through Encode together with
 * its index. ReadByte passes the stored byte through Decode with that same index. CreateNew
 * returns a fresh, empty instance typed as IByteAccessor.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ByteSequence : IByteAccessor, IDisposable
{
    private List<byte> bytes = new List<byte>();

    public ByteSequence()
    {
    }

    public int Count
    {
        get
        {
            return this.bytes.Count;
        }
    }

    public void Clear()
    {
        this.bytes.Clear();
    }

    public IByteAccessor CreateNew()
    {
        return new ByteSequence();
    }

    public void Dispose()
    {
        this.Clear();
        this.bytes = null;
    }

    public void ReadByte(int index, out byte value)
    {
        value = this.Decode(this.bytes[index], index);
    }

    /// <summary>
    /// Writing past the end fills the gap with encoded zeros, one per missing position. For
    /// example, with Count 2 and index 4 it adds Encode(0,2), then Encode(0,3), then
    /// Encode(value,4). Writing at an existing index replaces that byte in place.
    /// </summary>
    public void WriteByte(int index, ref byte value)
    {
        int num = this.bytes.Count;
        while (true)
        {
            if (num > index)
            {
                this.bytes[index] = this.Encode(value, index);
                return;
            }
            if (num == index)
            {
                this.bytes.Add(this.Encode(value, num));
                return;
            }
            this.bytes.Add(this.Encode(0, num));
            num++;
        }
    }
}
