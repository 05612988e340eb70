/// <summary>
/// Plain mutable record of seven public numeric fields, six ints and the long Offset, all zero by
/// default.
/// </summary>
internal sealed class StreamInfo
{
    public int Count;

    public long Offset;

    public int Flags;

    public int Length;

    public int Index;

    public int Size;

    public int Capacity;
}
