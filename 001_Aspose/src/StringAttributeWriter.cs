/// <summary>
/// Node that writes its stored string as a single attribute under a name from the string table, and
/// reports a string-table label.
/// </summary>
internal sealed class StringAttributeWriter : NodeBase3
{
    private readonly string value;
    internal StringAttributeWriter(BlockStore c, string e) : base(c)
    {
        this.value = e;
    }
    internal override void WriteContent(PdfWriter2 c)
    {
        c.WriteAttribute(StringTable.GetString(-301245176), this.value);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetLabel()
    {
        return StringTable.GetString(-301290861);
    }
}
