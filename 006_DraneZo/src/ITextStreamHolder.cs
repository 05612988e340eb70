/// <summary>
/// Disposable holder with matching getters and setters for a TextWriter, a Stream, a text value and
/// a source name.
/// </summary>
internal interface ITextStreamHolder : System.IDisposable
{
    System.IO.TextWriter GetWriter();
    void SetWriter(System.IO.TextWriter writer);
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
    string GetTextValue();
    void SetTextValue(string value);
    string GetSourceName();
    void SetSourceName(string name);
}
