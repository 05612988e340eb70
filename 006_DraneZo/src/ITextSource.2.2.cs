/// <summary>
/// Internal text source with length, position, a source name and ReadText.
/// </summary>
internal interface ITextSource
{
    int GetLength();
    int GetPosition();
    string ReadText();
    string GetSourceName();
}
