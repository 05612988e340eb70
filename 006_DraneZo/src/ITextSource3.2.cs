/// <summary>
/// Text content readable as a string and settable from a string or a Stream.
/// </summary>
internal interface ITextSource3
{
    string GetContent();
    void SetContent(System.IO.Stream value);
    void SetContent(string value);
}
