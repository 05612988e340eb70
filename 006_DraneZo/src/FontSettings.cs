/// <summary>
/// Plain holder of character formatting passed around by field access. It has ten boolean flags,
/// such as bold, italic, caps and hidden, a StyleColorSet, and ten string properties such as font
/// name, size, colors and spacing. The strings start as empty strings rather than null.
/// </summary>
internal sealed class FontSettings {
    internal bool isBold;
    internal bool isItalic;
    internal bool isUnderline;
    internal bool isStrikeout;
    internal bool isSuperscript;
    internal bool isSubscript;
    internal StyleColorSet colors;
    internal bool isHidden;
    internal bool isSmallCaps;
    internal bool isAllCaps;
    internal string fontName = string.Empty;
    internal string fontFamily = string.Empty;
    internal string fontSize = string.Empty;
    internal string color = string.Empty;
    internal string backgroundColor = string.Empty;
    internal string letterSpacing = string.Empty;
    internal string lineHeight = string.Empty;
    internal string textDecoration = string.Empty;
    internal string verticalAlign = string.Empty;
    internal string textTransform = string.Empty;
    public FontSettings() {
    }
}
