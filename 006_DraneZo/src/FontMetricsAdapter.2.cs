/*
 * Adapts a StyledFont's underlying font to the LexerBase interface, answering name, character and
 * metric queries from that font's data. The constructor stores scale as crxp() divided by 1000.
 * Each metric method multiplies one font value by its argument and divides by that scale.
 */
using System.Collections.Generic;

internal sealed class FontMetricsAdapter : LexerBase
{
    private StyledFont styledFont;
    private float scale;
    private string faceName;
    public FontMetricsAdapter(StyledFont font, string faceName)
    {
        styledFont = font;
        // Example: a crxp() of 2048 gives a scale of 2.048.
        scale = (float)styledFont.Font().crxp() / 1000f;
        this.faceName = faceName;
    }
    public override string GetName()
    {
        return null;
    }
    public override char TransformChar(char character)
    {
        CharMap charMap = styledFont.Font().crxl();
        return charMap.beyk(character).hbjr();
    }
    public override bool IsValidChar(char character)
    {
        CharMap charMap = styledFont.Font().crxl();
        // A character counts as valid when the char map's indexer yields a non-null entry;
        // TransformChar goes through beyk instead.
        return !(charMap[character] == null);
    }
    public override string GetCurrentValue()
    {
        return faceName;
    }
    public override string GetDisplayText()
    {
        return styledFont.Font().crxi();
    }
    public override List<string> GetWords()
    {
        List<string> result = new List<string>();
        result.Add(styledFont.Font().crxg());
        return result;
    }
    public override string GetSource()
    {
        return GetCurrentValue();
    }
    public override int __nb0fc2fafe8608db00e071bf7(int character)
    {
        int metric = styledFont.Font().crxr();
        // The product is formed in int before the float conversion, so it wraps past int range;
        // e.g. metric 1000 times 12 over scale 2.048 gives 5859.
        float value = metric * character;
        return (int)(value / scale);
    }
    public override int ToCode(int y)
    {
        int metric = styledFont.Font().crys();
        float value = metric * y;
        return (int)(value / scale);
    }
    public override int Scale(int pxSize)
    {
        int metric = styledFont.Font().cryc();
        // The int product is widened to double only for the 0.75 factor and the division.
        double value = metric * pxSize * 0.75;
        return (int)(value / scale);
    }
    public override int Negate(int pointSize)
    {
        int metric = styledFont.Font().cryg();
        double value = metric * pointSize * 1.5;
        return (int)(value / scale);
    }
    public override int __ncbf621cc135c53e1aedff5ce(int y)
    {
        // The font value is negated first, so a positive crxt() gives a negative result for
        // positive y.
        int metric = -styledFont.Font().crxt();
        float value = metric * y;
        return (int)(value / scale);
    }
    public override int Shift(int y)
    {
        int metric = styledFont.Font().cryu();
        float value = metric * y;
        return (int)(value / scale);
    }
    public override int Combine(int character, int fontSize)
    {
        GlyphInfo obj = styledFont.Font().crxl().beyk((char)character);
        // Uses the glyph's own hbjt() value instead of a font-wide one; the char cast keeps only
        // the low 16 bits of the code.
        float num = (float)(obj.hbjt() * fontSize);
        num /= scale;
        return (int)num;
    }
    public override bool IsEmpty()
    {
        return false;
    }
}
