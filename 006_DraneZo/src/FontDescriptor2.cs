/// <summary>
/// A graphics command with two bound parameters, a font name and a format, which ApplyAttribute
/// fills by matching each binding's link. Accept opens a new entry on the context's image, treated
/// as a ChunkAssembler, only when both parameters are set, and does nothing otherwise. Serialize
/// writes both attributes and then the byte 79, the same code GetKey renders as hex.
/// </summary>
internal sealed class FontDescriptor2 : GraphicsObjectBase
{
    private NodeBinding2 fontName;
    private NodeBinding2 fontFormat;

    public override void Accept(IGraphicsContext3 context)
    {
        if (fontName != null && fontFormat != null)
        {
            string name = GetStringValue(fontName);
            int format = GetIntScalar(fontFormat);
            ((ChunkAssembler)(object)context.GetImage()).BeginEntry(name, format);
        }
    }

    public override string GetKey()
    {
        return ToHexString(79);
    }

    public override void Serialize(CompactBinaryWriter writer)
    {
        WriteAttribute(fontName, writer);
        WriteAttribute(fontFormat, writer);
        writer.WriteByte(79);
    }

    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.GetLink() == PclParameter.FontName)
        {
            fontName = attribute;
            return;
        }
        if (attribute.GetLink() == PclParameter.FontFormat)
        {
            fontFormat = attribute;
        }
    }

    public NodeBinding2 GetFontName()
    {
        return fontName;
    }

    public void SetFontName(NodeBinding2 value)
    {
        fontName = value;
    }

    public NodeBinding2 GetFontFormat()
    {
        return fontFormat;
    }

    public void SetFontFormat(NodeBinding2 value)
    {
        fontFormat = value;
    }
}
