/// <summary>
/// Script-visible color value, tagged with scripting names. It exposes a color type, an RGB color
/// and an ICC color as properties, and keeps its CSS text as a plain stored string with no parsing.
/// </summary>
[Scriptable]
[Tag("SVGColor")]
internal class SvgColor : CssValue3 {
    private ushort colorType;
    private RgbColor4 rgbColor;
    private IccColor iccColor;
    private string cssText;

    /// <summary>
    /// The setters of these three properties are private, so the values can only change from inside
    /// this class.
    /// </summary>
    [Tag("colorType")]
    internal ushort ColorType {
        get { return colorType; }
        private set { colorType = value; }
    }

    [Tag("rgbColor")]
    internal RgbColor4 RgbColor {
        get { return rgbColor; }
        private set { rgbColor = value; }
    }

    [Tag("iccColor")]
    internal IccColor IccColor {
        get { return iccColor; }
        private set { iccColor = value; }
    }

    [Tag("setRGBColor")]
    public void SetRgbColor(string rgbColor) {
    }

    [Tag("setRGBColorICCColor")]
    public void SetRgbColorIccColor(string rgbColor, string iccColor) {
    }

    [Tag("setColor")]
    public void SetColor(ushort colorType, string rgbColor, string iccColor) {
    }

    public override string CSSText {
        get { return cssText; }
        set { cssText = value; }
    }
}
