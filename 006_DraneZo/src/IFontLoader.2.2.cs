/// <summary>
/// Loads a font by name and returns it as an ITextMatcher.
/// </summary>
internal interface IFontLoader
{
    ITextMatcher LoadFont(string name);
}
