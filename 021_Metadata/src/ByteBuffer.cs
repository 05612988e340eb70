/*
 * Stores bytes in a list, passing each through the base class's EncodeByte with its position on
 * write and DecodeByte on read. Dispose clears and drops the list, so the buffer must not be used
 * afterwards.
 */
using System.Collections.Generic;

internal sealed partial class ByteBuffer : ByteSequenceBase, System.IDisposable
{
    private System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();

    public ByteBuffer()
    {
    }

    public int Count
    {
        get { return this.bytes.Count; }
    }

    public void Clear()
    {
        this.bytes.Clear();
    }

    public ByteSequenceBase CreateNew()
    {
        return new ByteBuffer();
    }

    public void Dispose()
    {
        this.Clear();
        this.bytes = null;
    }

    public void GetByteAt(int index, out byte value)
    {
        value = this.DecodeByte(this.bytes[index], index);
    }

    /// <summary>
    /// Writing past the end pads the gap with encoded zeros. With 2 bytes stored, index 4 adds
    /// zeros at 2 and 3, then the value at 4.
    /// </summary>
    public void SetByteAt(int index, ref byte value)
    {
        int count = this.bytes.Count;
        while (true)
        {
            if (count > index)
            {
                this.bytes[index] = this.EncodeByte(value, index);
                return;
            }
            if (count == index)
            {
                this.bytes.Add(this.EncodeByte(value, count));
                return;
            }
            this.bytes.Add(this.EncodeByte(0, count));
            count++;
        }
    }
}
