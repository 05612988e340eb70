/*
 * Maps character codes to glyph ids, and back, for one font through its cmap subtable, with the
 * font's glyph-name table (flzx) as a fallback. Register goes from glyph to code. With no cmap, or
 * with the Windows symbol pair (3, 0) from the TrueType cmap standard, it uses glyph names;
 * otherwise it uses a reverse array built from the cmap on first use. FindEntry and GetGlyph go
 * from code to glyph, and CreateEntry maps a code through the cmap chosen by a gbk query's two
 * ids. The reverse array is built only once, so later changes made through SetEntry are not seen
 * by it.
 */
using System.Collections.Generic;

internal sealed class GlyphMapper3 : IHandleTable
{
    private FontFile2 font;
    /// <summary>
    /// Indexed by glyph id, with 0 meaning no code. When several codes map to one glyph, the one
    /// that comes last in GetIds order is kept.
    /// </summary>
    private uint[] reverseMap;
    internal GlyphMapper3(FontFile2 font)
    {
        this.font = font;
    }

    public uint Register(Glyph glyph)
    {
        Version2 version = glyph as Version2;
        if (version != null)
        {
            CmapSubtable subtable = this.font.__n0b73f6506d65c31e0cda82bf().flzr();
            CmapTable3 cmap = subtable != null ? subtable.cgvz() : null;
            if (cmap == null || (cmap.GetPrimaryId() == 3 && cmap.GetSecondaryId() == 0))
            {
                if (this.font.__n0b73f6506d65c31e0cda82bf().flzx() != null)
                {
                    string glyphName = this.font.__n0b73f6506d65c31e0cda82bf().flzx().bszu(version.GetValue());
                    // A name equal to a certain string counts as no match and falls through to 0.
                    if (glyphName != StringTable5.Lookup(-844715107))
                    {
                        return (ushort)GlyphIndexFactory.bilz().__n648de23d91037ffae3bb8325(glyphName);
                    }
                }
            }
            else
            {
                if (this.reverseMap == null)
                {
                    this.reverseMap = new uint[this.font.__n0b73f6506d65c31e0cda82bf().flzl().eolt()];
                    List<uint> codes = cmap.GetIds();
                    foreach (uint code in codes)
                    {
                        uint glyphId = cmap.MapId((ushort)code);
                        // Glyph 0 and ids past the font's glyph count are left out of the reverse
                        // array.
                        if (glyphId != 0 && glyphId < this.reverseMap.Length)
                        {
                            this.reverseMap[glyphId] = (ushort)code;
                        }
                    }
                }
                // Glyph ids outside the font's glyph count give 0.
                if (version.GetValue() >= 0 && version.GetValue() < this.font.__n0b73f6506d65c31e0cda82bf().flzl().eolt())
                {
                    return this.reverseMap[version.GetValue()];
                }
            }
        }
        // Also the result for any glyph that is not a Version2.
        return 0;
    }

    public void SetEntry(uint code, uint glyphId)
    {
        CmapSubtable table = this.font.__n0b73f6506d65c31e0cda82bf().flzr();
        table.cgwa(glyphId, code);
    }

    public Glyph GetGlyph(uint code)
    {
        Glyph glyph = FindEntry(code);
        return glyph;
    }

    /// <summary>
    /// When a cmap exists, this always returns a Version2, even for glyph 0, and never tries names.
    /// Without a cmap it looks up the name for the code, and a nonzero id wins. It throws deo only
    /// when both tables are missing, and otherwise returns null.
    /// </summary>
    public Glyph FindEntry(uint code)
    {
        CmapTable3 cmap = null;
        if (font.__n0b73f6506d65c31e0cda82bf().flzr() != null)
        {
            cmap = font.__n0b73f6506d65c31e0cda82bf().flzr().cgvz();
        }
        uint glyphId = 0;
        if (cmap != null)
        {
            glyphId = this.MapGlyph(cmap, code);
            return new Version2(glyphId);
        }
        if (font.__n0b73f6506d65c31e0cda82bf().flzx() != null)
        {
            string glyphName = GlyphIndexFactory.bilz().__ned09319be2c3d0879684819d(code);
            glyphId = font.__n0b73f6506d65c31e0cda82bf().flzx().bszv(glyphName);
            if (glyphId != 0)
                return new Version2(glyphId);
        }
        if (font.__n0b73f6506d65c31e0cda82bf().flzr() == null && font.__n0b73f6506d65c31e0cda82bf().flzx() == null)
        {
            throw new deo(StringTable5.Lookup(-844783601));
        }
        return null;
    }

    /// <summary>
    /// Only gbk queries are handled, and only the first matching table is used. In every other case
    /// the result is null.
    /// </summary>
    public Glyph CreateEntry(GlyphQuery query, uint code)
    {
        Version2 result = null;
        gbk encoding = query as gbk;
        if (encoding != null)
        {
            CmapTable3[] tables = font.__n0b73f6506d65c31e0cda82bf().flzr().cgvy(encoding.bqrl(), encoding.bqrn());
            if (tables != null && tables.Length > 0)
            {
                result = new Version2(tables[0].MapId(code));
            }
        }
        return result;
    }

    /// <summary>
    /// Example: code 65 with no direct mapping is tried again as 61440 + 65 = 61505 (0xF041); codes
    /// of 256 and above get no retry. Any id at or above the font's glyph count becomes 0.
    /// </summary>
    private uint MapGlyph(CmapTable3 cmap, uint code)
    {
        uint glyphId = cmap.MapId(code);
        if (glyphId == 0 && code < 256)  // symbol encoding
            glyphId = cmap.MapId(61440 + code);
        if (glyphId >= this.font.__nd9e3338f24ae04757f37b9fd())
        {
            glyphId = 0;
        }
        return glyphId;
    }
}
