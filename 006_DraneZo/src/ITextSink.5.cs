/// <summary>
/// Receives markup output as element starts and ends, text, and character ranges, and supports
/// Clear and Flush.
/// </summary>
internal interface ITextSink
{
    void AppendElement(string prefix, string localName, string namespaceUri);
    void EndElement();
    void AppendText(string text);
    void Clear();
    void Flush();
    void AppendChars(char[] buffer, int index, int count);
}
