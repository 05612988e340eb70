/// <summary>
/// Serializes a FontOptions node to a string or writes it to a TextWriter. Both forms have
/// overloads taking an ILengthProvider, an indent flag, both, or a SerializeOptions object, so the
/// same choices exist either way.
/// </summary>
internal interface IXmlSerializer
{
    string Serialize(FontOptions node);

    string Serialize(FontOptions node, ILengthProvider provider);

    string Serialize(FontOptions node, bool indent);

    string Serialize(FontOptions node, ILengthProvider provider, bool indent);

    string Serialize(FontOptions node, SerializeOptions options);

    void WriteTo(FontOptions node, System.IO.TextWriter writer);

    void WriteTo(FontOptions node, System.IO.TextWriter writer, ILengthProvider provider);

    void WriteTo(FontOptions node, System.IO.TextWriter writer, bool indent);

    void WriteTo(FontOptions node, System.IO.TextWriter writer, ILengthProvider provider, bool indent);

    void WriteTo(FontOptions node, System.IO.TextWriter writer, SerializeOptions options);
}
