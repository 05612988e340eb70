/// <summary>
/// Text output sink with indentation, level and compact settings, attribute, text and line writes,
/// and Flush.
/// </summary>
internal interface IWriterSink
{
    void SetIndent(bool indent);
    void WriteAttribute(string name, string value);
    void SetLevel(int level);
    void WriteText(string text);
    void WriteLine();
    void SetCompact(bool compact);
    void Flush();
}
