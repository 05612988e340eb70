internal sealed class TableRecord2 : global::GraphicsObjectBase
{
    private global::NodeBinding2 table;

    public override void Accept(global::IGraphicsContext3 visitor)
    {
        // The decoder is loaded only when raw bytes exist; with no bytes the visitor is left
        // untouched.
        if (this.GetBytes() != null)
        {
            global::IGraphicsContext3 baseVisitor = visitor;
            baseVisitor.GetImage().LoadDecoder(this.GetBytes());
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() => ToHexString(80);

    public override void WriteTo(global::CompactBinaryWriter writer)
    {
        WriteAttribute(table, writer);
        // The attribute is written first and the single byte 80 follows it; readers depend on this
        // order.
        writer.WriteByte(80);
    }

    protected internal override void ApplyAttribute(global::NodeBinding2 value)
    {
        // Only a binding whose link equals FontHeaderLength is kept; all other bindings are
        // ignored, and a later matching one replaces an earlier one.
        if (value.GetLink() == global::PclParameter.FontHeaderLength)
        {
            table = value;
        }
    }

    public global::NodeBinding2 GetTable() => this.table;
    public void SetTable(global::NodeBinding2 value) => this.table = value;
}
