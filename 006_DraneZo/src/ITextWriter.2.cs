/// <summary>
/// Text sink that writes strings and chars, with length, position, flush, clear and close
/// operations.
/// </summary>
internal interface ITextWriter
{
    int GetLength();
    int GetPosition();
    void Flush();
    void Clear();
    void WriteText(string text);
    void Write(string value);
    void Write(char value);
    void Close();
}
