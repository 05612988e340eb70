/// <summary>
/// Writes namespaced elements, strings and character ranges, with Flush and Close for the
/// underlying output.
/// </summary>
internal interface IMarkupWriter
{
    void WriteStartElement(string prefix, string localName, string namespaceUri);
    void WriteEndElement();
    void WriteString(string text);
    void Flush();
    void Close();
    void WriteChars(char[] buffer, int index, int count);
}
