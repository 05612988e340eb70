/*
 * Reports metrics for one font model by reading its font info and glyph table on each call. Raw
 * font units are scaled to a 1000-unit em and then by the requested size. Character mapping and
 * glyph presence both use the same glyph table. FamilyName and DisplayName return the name given
 * at construction rather than anything read from the font.
 */
using System.Collections.Generic;

internal sealed class FontMetrics : FontMetricsBase
{
    private DocumentModel3 model;
    private float scale;
    private string familyName;

    public FontMetrics(DocumentModel3 model, string familyName)
    {
        this.model = model;
        // scale turns font units into thousandths of an em: with 2048 units per em it is 2.048,
        // and every size-based metric below is divided by it.
        this.scale = this.model.GetFontInfo().GetUnitsPerEm() / 1000f;
        this.familyName = familyName;
    }

    public override string AlternateName()
    {
        return null;
    }

    public override char MapCharacter(char character)
    {
        GlyphTable table = this.model.GetFontInfo().GetGlyphTable();
        return table.GetMetric(character).GetMappedChar();
    }

    public override bool HasGlyph(char character)
    {
        GlyphTable table = this.model.GetFontInfo().GetGlyphTable();
        // A glyph counts as present when the table's indexer returns a non-null entry for the
        // character.
        return !(table[character] == null);
    }

    public override string FamilyName()
    {
        return this.familyName;
    }

    public override string FullName()
    {
        return this.model.GetFontInfo().GetFullName();
    }

    public override List<string> FontFeatures()
    {
        List<string> features = new List<string>();
        features.Add(this.model.GetFontInfo().GetPostScriptName());
        return features;
    }

    public override string DisplayName()
    {
        return FamilyName();
    }

    public override int GetAscender(int size)
    {
        // Example: ascender 1900 at size 12 gives 1900 * 12 / 2.048 = 11132.8, which the cast
        // truncates toward zero to 11132.
        float value = this.model.GetFontInfo().GetAscender() * size;
        return (int)(value / this.scale);
    }

    public override int GetDescender(int size)
    {
        float value = this.model.GetFontInfo().GetDescender() * size;
        return (int)(value / this.scale);
    }

    public override int GetEmWidth(int size)
    {
        // The em width and space width get extra fixed factors, 0.75 and 1.5, on top of the size
        // scaling.
        double value = this.model.GetFontInfo().GetEmValue() * size * 0.75;
        return (int)(value / this.scale);
    }

    public override int GetSpaceWidth(int size)
    {
        double value = this.model.GetFontInfo().GetSpaceValue() * size * 1.5;
        return (int)(value / this.scale);
    }

    public override int GetUnderlinePosition(int size)
    {
        // The stored underline position is negated before scaling, so -100 becomes 100 before it
        // is multiplied by size.
        int position = -this.model.GetFontInfo().GetUnderlinePosition();
        float value = position * size;
        return (int)(value / this.scale);
    }

    public override int GetUnderlineThickness(int size)
    {
        float value = this.model.GetFontInfo().GetUnderlineThickness() * size;
        return (int)(value / this.scale);
    }

    public override int GetCharWidth(int code, int size)
    {
        GlyphMetric metric = this.model.GetFontInfo().GetGlyphTable().GetMetric((char)code);
        float width = metric.GetAdvance() * size;
        width /= this.scale;
        return (int)width;
    }

    public override bool IsSymbolFont()
    {
        return false;
    }
}
