/// <summary>
/// Text buffer with length and capacity that clears, flushes, appends, writes strings or
/// characters, and closes.
/// </summary>
internal interface ITextBuffer
{
    int GetLength();
    int GetCapacity();
    void Clear();
    void Flush();
    void Append(string text);
    void Write(string text);
    void Write(char value);
    void Close();
}
