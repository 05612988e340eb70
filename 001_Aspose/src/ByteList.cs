internal sealed partial class ByteList : WriterBase, System.IDisposable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Collections.Generic.List<byte> items = new System.Collections.Generic.List<byte>();

    public ByteList()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Count()
    {
        return this.items.Count;
    }

    public void Clear()
    {
        this.items.Clear();
    }

    /// <summary>
    /// Returns a new, empty ByteList, so the stored bytes are not carried over to the result.
    /// </summary>
    public WriterBase Clone()
    {
        return new ByteList();
    }

    public void Dispose()
    {
        this.Clear();
        // After Dispose the list reference is null, so this instance cannot be used again.
        this.items = null;
    }

    public void ReadAt(int index, out byte value)
    {
        // Bytes are stored encoded, and each read runs Decode with the same index that Encode
        // received when the byte was written.
        value = this.Decode(this.items[index], index);
    }

    public void WriteAt(int index, ref byte value)
    {
        // Writing past the end pads every gap with an encoded zero first. With Count 2 and index
        // 4, it appends Encode(0,2), Encode(0,3) and then Encode(value,4).
        int count = this.items.Count;
        for (;;)
        {
            if (count > index)
            {
                this.items[index] = this.Encode(value, index);
                break;
            }
            if (count == index)
            {
                this.items.Add(this.Encode(value, count));
                break;
            }
            this.items.Add(this.Encode(0, count));
            count++;
        }
    }
}
