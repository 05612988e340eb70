/*
 * Keeps bytes in a growable list, passing each through ValueMask keyed by its index on write and
 * through ValueUnmask with the same index on read. After Dispose the list is null, so any later
 * call throws.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ByteBuffer : IByteStore, IDisposable
{
    private List<byte> byteList = new List<byte>();
    public ByteBuffer()
    {
    }
    public int Count
    {
        get
        {
            return byteList.Count;
        }
    }

    public void Clear()
    {
        byteList.Clear();
    }

    public IByteStore Clone()
    {
        return new ByteBuffer();
    }
    public void Dispose()
    {
        Clear();
        byteList = null;
    }
    public void Get(int index, out byte value)
    {
        value = ValueUnmask(byteList[index], index);
    }
    /// <summary>
    /// A write past the end pads with masked zeros. With Count 2 and index 4, masked 0 is appended
    /// at positions 2 and 3, then the value at 4. An index below Count overwrites in place.
    /// </summary>
    public void SetByte(int index, ref byte value)
    {
        int curretPosition = byteList.Count;
        while (true)
        {
            if (curretPosition > index)
            {
                byteList[index] = ValueMask(value, index);
                return;
            }
            if (curretPosition == index)
            {
                byteList.Add(ValueMask(value, curretPosition));
                return;
            }
            byteList.Add(ValueMask(0, curretPosition));
            curretPosition++;
        }
    }
}
