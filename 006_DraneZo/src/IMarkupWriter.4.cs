/// <summary>
/// Writes markup through a header taking version info, a Begin/End pair, and methods for elements,
/// attributes, content, base64 data, namespaced elements and comments. WriteEscaped and WriteRaw
/// take a char array plus two ints.
/// </summary>
internal interface IMarkupWriter
{
    void WriteHeader(IVersionInfo p0);

    void Begin();

    void End();

    void WriteElement(string p0, string p1);
    void WriteAttribute(string p0, string p1);

    void WriteContent(string p0);

    void WriteBase64(string p0, string p1, string p2, oy p3);

    void WriteElementWithNamespace(string p0, string p1, string p2);

    void WriteEscaped(char[] p0, int p1, int p2);

    void WriteRaw(char[] p0, int p1, int p2);

    void WriteComment(string p0);
}
