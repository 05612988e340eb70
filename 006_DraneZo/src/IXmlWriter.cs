/// <summary>
/// Writes prefixed entries, comments and character ranges as XML, then ends the document, flushes
/// and closes the output.
/// </summary>
internal interface IXmlWriter
{
    void WriteEntry(string prefix, string localName, string value);
    void WriteEndDocument();
    void WriteComment(string text);
    void Flush();
    void Close();
    void WriteChars(char[] buffer, int index, int count);
}
