/// <summary>
/// Declares a text sink with open, close, flush, entry, line and char-span writes.
/// </summary>
internal interface ITextSink
{
    void WriteEntry(string name, string value, string suffix);
    void Flush();
    void WriteLine(string text);
    void Open();
    void Close();
    void WriteChars(char[] buffer, int index, int count);
}
