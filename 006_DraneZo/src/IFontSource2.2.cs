/// <summary>
/// Reads a font name value and gets or sets its FontEncoding.
/// </summary>
internal interface IFontSource2
{
    XfaEnumParser.LayoutStrategy GetFontName();
    FontEncoding GetEncoding();
    void SetEncoding(FontEncoding encoding);
}
