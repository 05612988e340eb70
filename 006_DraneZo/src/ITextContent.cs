/// <summary>
/// Text item that reports its text, name, font, font name, encoding, style and visibility.
/// </summary>
internal interface ITextContent
{
    FontInfo GetFont();
    bool IsVisible();
    string GetText();
    TextStyle GetStyle();
    string GetName();
    string GetFontName();
    string GetEncoding();
}
