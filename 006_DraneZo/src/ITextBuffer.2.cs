/// <summary>
/// Text buffer reporting length and capacity, with clear, trim, append and flush.
/// </summary>
internal interface ITextBuffer {
    int GetLength();
    int GetCapacity();
    void Clear();
    void Trim();
    void Append(string text);
    void AppendText(string text);
    void AppendText(char value);
    void Flush();
}
