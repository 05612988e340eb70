/// <summary>
/// Container node that writes document nodes, formats text with trim and escape flags, and maps
/// codes or nodes to glyph codes. Several of these calls also have overloads that take a flag.
/// </summary>
internal interface IWriter : IContainerNode {
    FontResource Buffer();
    void Flush();
    string Format(string text, bool trim, bool escape);
    void Write(IDocumentNode node, bool flag);
    char ReadChar(int code, bool flag);
    char[] ReadChars(int count, bool flag);
    GlyphCode[] Lookup(IDocumentNode node);
    GlyphCode[] Lookup(IDocumentNode node, bool flag);
    GlyphCode Get(int code);
    GlyphCode Get(int code, bool flag);
}
