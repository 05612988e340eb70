/// <summary>
/// A drawable line of text with a color, font and layout helper. Its size is measured lazily and
/// cached until Rescale replaces the text. Each GetChildren call builds one new text run with a
/// font rebuilt from the same name, size and style.
/// </summary>
internal sealed class TextLine4 : DrawableElement
{
    public TextLine4(ColorValue9 a, TextFont b, string c, TextLayoutBase3 d)
    {
        color = a;
        font = b;
        text = c;
        layout = d;
    }
    public ColorValue9 GetParent()
    {
        return color;
    }
    public void SetParent(ColorValue9 a) { color = a; }
    public TextFont GetStyle()
    {
        return font;
    }
    public string GetText()
    {
        return text;
    }
    public void Rescale(float a)
    {
        // The layout produces the rescaled text; clearing size makes the next GetSize remeasure
        // it.
        text = layout.__n97d8531e75fcea8bbf9c5859(this, a);
        size = System.Drawing.SizeF.Empty;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Drawing.SizeF GetSize()
    {
        // Empty serves as "not measured", so a text that measures 0×0 is remeasured on every call.
        if (size == System.Drawing.SizeF.Empty) size = layout.MeasureText(text, font);
        return size;
    }
    public override Node5[] GetChildren()
    {
        Node5[] children = new Node5[1];
        children[0] = CreateRun();
        return children;
    }
    public TextBlock2 CreateRun()
    {
        FontConfiguration configuration = FontConfiguration.GetInstance();
        TextFont runFont = configuration.CreateFormat(font.GetFontName(), font.GetSize(), font.GetStyle());
        // A null color falls back to black, in both color arguments of the run.
        ColorValue9 runColor = color != null ? color : ColorValue9.Black;
        return new TextBlock2(runFont, runColor, color == null ? ColorValue9.Black : color, GetLocation(), text, GetSize(), 0f);
    }
    private System.Drawing.SizeF size = System.Drawing.SizeF.Empty;
    private readonly TextFont font;
    private ColorValue9 color;
    private string text;
    private readonly TextLayoutBase3 layout;
}
