/// <summary>
/// Writer for XML-like output. Element starts carry a prefix, local name, namespace URI and
/// namespace table, and ends repeat the three name parts. Content can come as strings, char ranges,
/// raw chars, comments, attributes or whole elements.
/// </summary>
internal interface ITextWriter2
{
    void Write(IRangeInfo range);
    void WriteLine();
    void Flush();
    void WriteAttribute(string name, string value);
    void WriteElement(string name, string value);
    void WriteText(string text);
    void WriteStart(string prefix, string localName, string namespaceUri, INamespaceTable namespaces);
    void WriteEnd(string prefix, string localName, string namespaceUri);
    void WriteChars(char[] buffer, int index, int count);
    void WriteRaw(char[] buffer, int index, int count);
    void WriteComment(string text);
}
