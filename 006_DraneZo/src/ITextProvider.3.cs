/// <summary>
/// Resource reader that also supplies its content as text.
/// </summary>
internal interface ITextProvider : IResourceReader
{
    string GetText();
}
