/// <summary>
/// Text output organised by lines that tracks the current column and where each line starts.
/// </summary>
internal interface ITextWriter
{
    int Column();

    int ColumnOffset();

    void MarkLineStart();

    void EndLine();

    void WriteLine(string text);

    void Write(string text);

    void Write(char value);

    void Flush();
}
