/// <summary>
/// Text sink that writes a string, or a string followed by a line end.
/// </summary>
internal interface ITextSink
{
    void Write(string text);
    void WriteLine(string text);
}
