/// <summary>
/// Reads a font's family, style and bold state, together with its font, full, style and PostScript
/// names.
/// </summary>
internal interface IFontInfo
{
    ufg GetFontFamily();
    bool IsBold();
    string GetFontName();
    upf GetFontStyle();
    string GetFullName();
    string GetStyleName();
    string GetPostScriptName();
}
