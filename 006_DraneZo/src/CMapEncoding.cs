/*
 * Resolves a character code to a glyph. With no egng() font data, the code itself is used as the
 * glyph id. Otherwise the code maps to a glyph id; id 0 is rejected with null unless a second
 * check accepts the code. When the font branch applies, the id can be substituted through bkjy
 * unless SuppressSubstitution has been called. Failing that, the id is used directly or the glyph
 * is looked up by character. A missing glyph falls back to id 0.
 */
using System.Collections.Generic;

internal sealed class CMapEncoding : UnicodeMap
{
    private bool substitutionSuppressed;

    public void SuppressSubstitution()
    {
        substitutionSuppressed = true;
    }

    public void EnableSubstitution()
    {
        substitutionSuppressed = false;
    }

    public override Glyph ResolveGlyph(int code, bool isCid)
    {
        Glyph glyph;
        int glyphId;
        // Starts as the code cut to 16 bits, and may be replaced below by the first code that chzb
        // maps back from the glyph id.
        char ch = (char)code;
        if (egng() == null)
            return new Version2((uint)code);
        glyphId = egng().dlgg().__n38227afd6a2cfad0d806c567((uint)code);
        if (glyphId == 0)
        {
            if (!egng().dlgg().__n55d3c08c886835b512879208((uint)code))
                return null;
        }

        if (chzb != null)
        {
            List<int> codes = chzb.akfv().__nd5c21f159a1d268f1587acd8((uint)glyphId);
            if (codes.Count != 0)
                ch = (char)codes[0];
        }

        if (__nceb1871128f73ac423ccc344().__n1c2fd2dda185ca8e22762024())
        {
            int mappedId = glyphId;
            // A substitution returns at once, so it skips the id-0 fallback at the end.
            if (!substitutionSuppressed && egnh().ejve().__n894cf9bd7ec55d5e8677d325() != null)
            {
                mappedId = egnh().ejve().__n894cf9bd7ec55d5e8677d325().bkjy((ushort)glyphId);
                return new Version2((uint)mappedId);
            }

            // The glyph id is used directly when the substitution object allows it or when the
            // font name matches one of two looked-up names.
            bool useGlyphId = egnh().ejve().__n894cf9bd7ec55d5e8677d325() != null && egnh().ejve().__n894cf9bd7ec55d5e8677d325().bkkg();
            if (!useGlyphId)
            {
                string fontName = egnh().ejve().__n11540b7ae4e1877c796dad3b().__nf80251f3c843d6ddda46ab49().__n527a30b42763dae06ae79591();
                useGlyphId = fontName.Contains(StringTable5.Lookup(-845088847)) || fontName == StringTable5.Lookup(-844143540);
            }

            FontFile2 fontFile = __nceb1871128f73ac423ccc344().__nfdba9b1932336ea9e0d8addd() as FontFile2;
            // A FontFile2 whose flzr() is null also forces the glyph id, since a lookup by
            // character is not used then.
            if (useGlyphId || (fontFile != null && fontFile.__n0b73f6506d65c31e0cda82bf().flzr() == null))
                glyph = new Version2((uint)mappedId);
            else
                glyph = __nceb1871128f73ac423ccc344().__nfdba9b1932336ea9e0d8addd().__nba98e4fe8b82839c65d66a26().__n2074a69addb30b4098975e34(ch);
        }
        else
            glyph = __nceb1871128f73ac423ccc344().__nfdba9b1932336ea9e0d8addd().__nba98e4fe8b82839c65d66a26().__n2074a69addb30b4098975e34(ch);
        // A null from the character lookup becomes glyph 0, so null is returned only from the
        // early rejection.
        if (glyph == null)
            glyph = new Version2(0u);
        return glyph;
    }
}
