/// <summary>
/// Produces dya fonts by name, style and underline, as a default for a style, or as a fallback.
/// </summary>
internal interface IFontFactory
{
    dya CreateFont(string name, System.Drawing.FontStyle style, bool underline);
    dya CreateDefaultFont(System.Drawing.FontStyle style);
    dya GetFallbackFont();
}
