/// <summary>
/// Describes a text buffer that reports its length and capacity and offers clear, compact, trim and
/// append operations.
/// </summary>
internal interface ITextBuffer
{
    int GetLength();
    int GetCapacity();
    void Clear();
    void Compact();
    void AppendString(string text);
    void Append(string text);
    void Append(char character);
    void Trim();
}
