/// <summary>
/// Text output that accepts writes with or without a line ending.
/// </summary>
internal interface IStringSink {
    void WriteLine(string text);
    void Write(string text);
}
