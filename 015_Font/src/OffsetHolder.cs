/// <summary>
/// Extends FontTableHeader with one stored unsigned 32-bit value, offset2.
/// </summary>
internal sealed class OffsetHolder
    : FontTableHeader
{
    private uint offset2;

    public uint GetOffset2()
    {
        return this.offset2;
    }

    public void SetOffset2(uint value)
    {
        this.offset2 = value;
    }
}
