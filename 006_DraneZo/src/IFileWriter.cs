/// <summary>
/// Text output with plain Write and WriteLine.
/// </summary>
internal interface IFileWriter
{
    void Write(string text);

    void WriteLine(string text);
}
