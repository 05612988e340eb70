internal sealed partial class SolidColorPaint : StepChainTransform
{
    /// <summary>
    /// A null value is treated as empty by GetColorText, which also replaces the null with an empty
    /// string.
    /// </summary>
    private string colorText;

    public SolidColorPaint(string color)
    {
        SetColorText(color);
    }

    protected override ColorValue9 CreateTransform(DataSource skipSign)
    {
        // Empty text gives Transparent without any parsing.
        if (GetColorText().Length == 0)
        {
            return ColorValue9.Transparent;
        }
        return ParseColor(GetColorText());
    }

    public override IPathSegments Duplicate()
    {
        SolidColorPaint copy = new SolidColorPaint();
        copy.SetColorText(GetColorText());
        // The color text is copied first, then the inherited steps are copied into the new
        // instance.
        CopyStepsTo(copy);
        return copy;
    }

    internal static ColorValue9 ParseColor(string color)
    {
        // ORing with -16777216 sets every bit of the top byte; for example, a parsed 0x336699
        // becomes 0xFF336699.
        return new ColorValue9(ValueConverter5.ParseHexInt(color) | -16777216);
    }

    public string GetColorText()
    {
        if (colorText == null)
        {
            colorText = string.Empty;
        }
        return colorText;
    }

    public void SetColorText(string value)
    {
        colorText = value;
    }
}
