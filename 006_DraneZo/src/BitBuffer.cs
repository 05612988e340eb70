/// <summary>
/// Wraps a byte array whose length is fixed by the constructor and starts zeroed; Copy and CopyFrom
/// move exactly that many bytes, so a CopyFrom source must be at least as long.
/// </summary>
internal sealed class BitBuffer
{
    public byte[] Data;
    private int size;

    public BitBuffer(int a)
    {
        this.size = a;
        this.Data = new byte[this.size];
        this.Reset();
    }

    public BitBuffer Copy()
    {
        var copy = new BitBuffer(this.size);
        for (var index = 0; index < this.size; ++index)
            copy.Data[index] = this.Data[index];
        return copy;
    }

    public void Reset()
    {
        for (var index = 0; index < this.size; ++index)
            this.Data[index] = (byte)0;
    }

    public int GetSize() => this.size;

    public void CopyFrom(BitBuffer a)
    {
        for (var index = 0; index < this.size; ++index)
            this.Data[index] = a.Data[index];
    }

    /// <summary>
    /// Packs b doubled plus c into one byte, e.g. b=3, c=1 gives 7; the byte cast keeps only the
    /// low 8 bits.
    /// </summary>
    public void WriteSample(uint a, int b, int c) => this.Data[(int)a] = (byte)((b << 1) + c);
}
