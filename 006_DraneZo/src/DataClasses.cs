/// <summary>
/// Plain field holders with no behavior. Every reference field starts null and every number starts
/// at zero until a caller assigns it. Payload pairs a header with raw bytes, and ValueSetter is an
/// abstract receiver whose overrides take typed values, names, and reset, commit and flush calls.
/// </summary>
internal sealed class TimingRecord
{
    public int Index;
    public long Timestamp;
    public int Count;
    public int Offset;
    public int Size;
    public int Mask;
    public int Level;
}

internal sealed class Payload
{
    public PayloadHeader Header;
    public byte[] Data;
}

internal sealed class Extent
{
    internal int Width;
    internal int Height;
    internal int Depth;
}

internal sealed class ByteBuffer
{
    public byte[] Bytes;
}

internal abstract class ValueSetter
{
    public abstract void Reset();
    public abstract void SetNumber(long value);
    public abstract void SetNumber(double value);
    public abstract void SetText(string value);
    public abstract void SetFlag(bool value);
    public abstract void SetNull();
    public abstract void Commit();
    public abstract void SetEmpty();
    public abstract void SetName(string name);
    public abstract void Flush();
}
