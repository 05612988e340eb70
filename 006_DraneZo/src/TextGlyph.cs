/*
 * Base for a measured text run. The constructor keeps the context, style, tag and owner. Load
 * resolves the font for the style's run properties, caches its line gap, ascent and descent
 * converted by PointsToRoundedEmu, and then calls the subclass's OnLoaded. GetUnit packs width,
 * ascent, scale, spacing and the provider's foreground and background into a TextBlock2. Until
 * Load has found a font, the metrics read as 0.
 */
using System.Drawing;

internal abstract class TextGlyph : IMeasurable, IPoint3Source
{
    protected TextFont glyphFont;
    protected string label;
    protected double width;
    private double ascent;
    private double descent;
    private double lineGap;
    private TextContainer style;
    private IDocumentContext2 context;
    private ElementOwner owner;
    private double scale;
    protected abstract string GetTitle();
    protected abstract void OnLoaded();
    protected TextGlyph(IDocumentContext2 context, TextContainer style, IElementInfo2 elementInfo)
    {
        this.context = context;
        this.style = style;
        label = elementInfo.GetTag();
        owner = elementInfo.GetOwner();
    }

    public override string ToString()
    {
        return GetTitle();
    }

    public TextBlock2 GetUnit()
    {
        ColorValue9 foreground;
        double spacing;
        ColorValue9 background;
        // The height is the ascent alone; descent and line gap are left out of the block size.
        var sizeF = new System.Drawing.SizeF((float)GetValue(), (float)__n35e40b7213b4a923384ebbe8());
        spacing = UnitConversion.PointsToRoundedEmu(GetFontFace().GetSpacing().bedo());
        // The scale value becomes a horizontal offset with no vertical shift.
        var offset = new PointF((float)GetScale(), 0);
        IFilterProvider provider = context.__n1436c392d4bb5e89397bf6f4();
        foreground = provider.GetFilter(GetFontFace());
        background = provider.__n8f29dfee998f281af93e0f13(GetFontFace());
        return new TextBlock2(glyphFont, foreground, background, offset, GetTitle(), sizeF, (float)spacing);
    }

    protected void Load()
    {
        LoadMetrics();
        OnLoaded();
    }

    private void LoadMetrics()
    {
        glyphFont = context.__n90f168436622a4b8b60f829d().__n12218028786399591a77a286(GetFontFace());
        // With no matching font the metrics keep their earlier values, yet OnLoaded still runs.
        if (glyphFont == null)
            return;
        lineGap = UnitConversion.PointsToRoundedEmu(glyphFont.GetLineGap());
        ascent = UnitConversion.PointsToRoundedEmu(glyphFont.GetAscent());
        descent = UnitConversion.PointsToRoundedEmu(glyphFont.GetDescent());
    }

    public ElementOwner GetRange()
    {
        return owner;
    }

    public double GetValue()
    {
        return width;
    }

    public TextContainer GetStyle()
    {
        return style;
    }

    public void SetStyle(TextContainer value)
    {
        style = value;
    }

    public double GetScale()
    {
        return scale;
    }

    public void SetScale(double value)
    {
        scale = value;
    }

    public double __nece59742d877d59970b2b33c()
    {
        return lineGap;
    }

    public double __n35e40b7213b4a923384ebbe8()
    {
        return ascent;
    }

    public double GreenLevel()
    {
        return descent;
    }

    public double RedPlusGreen()
    {
        return ascent + descent;
    }

    protected RunProperties GetFontFace()
    {
        // Read from the current style on each call, so SetStyle changes the spacing and colors of
        // later GetUnit calls, while the cached font stays until Load runs again.
        return style.__n7514ca0b354b8db76180bda0();
    }
}
