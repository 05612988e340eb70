/// <summary>
/// Holds one boolean flag. When a PdfWriter2 visits it, it writes itself as one object with a
/// single name entry whose value is chosen by the flag.
/// </summary>
internal sealed class BooleanTagElement : FontMetricsBase
{
    private bool enabled;
    internal BooleanTagElement(BlockStore store)
        : base(store)
    {
    }
    public override void Accept(PdfWriter2 writer)
    {
        writer.StartObject(this);
        writer.WriteStart();
        writer.WriteNameValue(StringTable.xjd(-301292196), this.enabled ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503));
        writer.WriteEnd();
        writer.EndObject(this);
    }
    internal bool GetEnabled()
    {
        return this.enabled;
    }
    internal void SetEnabled(bool flag)
    {
        this.enabled = flag;
    }
}
