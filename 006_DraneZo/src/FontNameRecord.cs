/// <summary>
/// Keeps only the attribute binding linked to PclParameter.FontName and ignores every other binding
/// passed to ApplyAttribute. Once such a binding is held, Accept reads its string value and selects
/// that entry on the context's image, which must be a ChunkAssembler for the cast to succeed.
/// Serialization writes the held attribute and then byte 82, the same code GetKey turns into its
/// key.
/// </summary>
internal sealed class FontNameRecord : GraphicsObjectBase
{
    NodeBinding2 fontRecord;

    public override void Accept(IGraphicsContext3 context)
    {
        if (fontRecord != null)
        {
            string value = GraphicsObjectBase.GetStringValue(fontRecord);
            ((ChunkAssembler)context.GetImage()).SelectEntry(value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(82);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(fontRecord, writer);
        writer.WriteByte(82);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        if (binding.GetLink() == PclParameter.FontName)
            fontRecord = binding;
    }

    public NodeBinding2 GetFontRecord()
    {
        NodeBinding2 result = fontRecord;
        return result;
    }

    public void SetFontRecord(NodeBinding2 value)
    {
        fontRecord = value;
    }
}
