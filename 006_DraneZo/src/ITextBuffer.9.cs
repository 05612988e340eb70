/// <summary>
/// Text buffer with length, capacity, clear, trim and reset, and appends of a string or a char;
/// Append2 is a separately named string append.
/// </summary>
internal interface ITextBuffer
{
    int GetLength();

    int GetCapacity();

    void Clear();

    void Trim();

    void Append(string text);

    void Append2(string text);

    void Append(char value);
    void Reset();
}
