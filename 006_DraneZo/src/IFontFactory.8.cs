/// <summary>
/// Creates FontHandle objects from a family, style and fallback flag, from a style alone, or with
/// no arguments.
/// </summary>
internal interface IFontFactory
{
    FontHandle CreateFont(string familyName, System.Drawing.FontStyle style, bool fallback);
    FontHandle CreateFont(System.Drawing.FontStyle style);
    FontHandle CreateDefaultFont();
}
