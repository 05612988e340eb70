/// <summary>
/// Builds TextFont values through the shared FontConfiguration instance. The bool overload starts
/// from Regular, ORs in Bold and Italic when their flags are set, and forwards the combined
/// FontStyle to the style overload.
/// </summary>
internal sealed class FontFactory
{
    public static TextFont CreateFont(string fontName, float fontSize, System.Drawing.FontStyle fontStyle)
    {
        return FontConfiguration.GetInstance().CreateFormat(fontName, fontSize, fontStyle);
    }
    public static TextFont CreateFont(string fontName, float fontSize, bool isBold, bool isItalic)
    {
        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
        if (isBold)
            style |= System.Drawing.FontStyle.Bold;
        if (isItalic)
            style |= System.Drawing.FontStyle.Italic;
        return CreateFont(fontName, fontSize, style);
    }
}
