/// <summary>
/// Fixes NamedStringRecord to the name "FontProps" and one id, read from a buffer or built empty.
/// </summary>
internal sealed class ShapeDataRecord
    : NamedStringRecord
{
    public ShapeDataRecord(byte[] buf, int pos)
        : base(buf, pos, "FontProps", 1073741952)
    { }

    public ShapeDataRecord()
        : base("FontProps", 1073741952)
    { }
}
