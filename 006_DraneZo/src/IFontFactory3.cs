/// <summary>
/// Creates font resources from a family and style, or from a style alone, and supplies a default
/// font.
/// </summary>
internal interface IFontFactory3
{
    FontResource CreateFont(string familyName, System.Drawing.FontStyle style, bool embedded);
    FontResource CreateFont(System.Drawing.FontStyle style);
    FontResource GetDefaultFont();
}
