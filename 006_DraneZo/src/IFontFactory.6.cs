/// <summary>
/// Creates font handles from a family, style and embedding flag, from a style alone, or as a
/// default.
/// </summary>
internal interface IFontFactory {
    FontHandle CreateFont(string familyName, System.Drawing.FontStyle style, bool embedded);
    FontHandle CreateFont(System.Drawing.FontStyle style);
    FontHandle CreateDefaultFont();
}
