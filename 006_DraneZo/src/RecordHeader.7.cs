/// <summary>
/// Record header with a 16-bit code, a signed 8-bit depth from -128 to 127, and a last-record flag.
/// </summary>
internal struct RecordHeader
{
    public short Code;
    public sbyte Depth;
    public bool IsLast;
}
