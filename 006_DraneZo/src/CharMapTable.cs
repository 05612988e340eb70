/*
 * Reads a big-endian table made of a starting code, a count and one 16-bit glyph id per code.
 * GetCharWidth then looks up a character's glyph id. CreateHandler walks that range and builds a
 * CharMap of GlyphInfo entries sized from the metrics that the passed context supplies.
 */
using System.Collections.Generic;

internal sealed class CharMapTable : RangeOwner
{
    private ushort[] glyphIds;
    private uint firstCode;
    private uint codeCount;

    [ElementTag(true)]
    internal override void WriteTo(BigEndianReader reader)
    {
        // The first two 32-bit fields are read only to step past them, so the base reader
        // continues after the id array.
        reader.ReadUInt32();
        reader.ReadUInt32();
        this.firstCode = reader.ReadUInt32();
        this.codeCount = reader.ReadUInt32();
        List<ushort> ids = new List<ushort>();
        for (long index = 0; index < (long)this.codeCount; ++index)
            ids.Add(reader.ReadUInt16());
        this.glyphIds = ids.ToArray();
        base.WriteTo(reader);
    }

    public override int GetCharWidth(char index)
    {
        // Codes outside [firstCode, firstCode + codeCount) give 0, e.g. firstCode 32 and count 3
        // cover only 32..34; CreateHandler treats 0 as "no glyph".
        if ((int)index < (int)this.firstCode || (int)index >= this.firstCode + this.codeCount)
            return 0;
        return (int)this.glyphIds[index - this.firstCode];
    }

    internal override CharMap CreateHandler(FontContext3 cmap)
    {
        CharMap encoding = new CharMap(((FontContext)(object)this.GetOwner()).GetFontName());
        // The char.MaxValue cap keeps the (char) cast from wrapping. The top code, firstCode +
        // codeCount, lies outside GetCharWidth's range, so it yields 0 and is skipped.
        for (long code = (long)this.firstCode; code <= (long)this.firstCode + this.codeCount && code <= char.MaxValue; ++code)
        {
            char index = (char)code;
            int glyph = this.GetCharWidth(index);
            if (glyph != 0)
            {
                GlyphMetrics2 info = cmap.GetGlyphMetrics(glyph);
                GlyphInfo letter = new GlyphInfo(index, glyph, info.Width, info.Height);
                encoding.AddGlyph(letter);
                // Besides being added normally, an entry with code 0 is also set as the map's
                // missing glyph.
                if (letter.GetCode() == 0)
                    encoding.SetMissingGlyph(letter);
            }
        }
        return encoding;
    }
}
