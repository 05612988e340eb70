using System.Collections.Generic;

using DraneZo;

/// <summary>
/// Maps the character codes of the current text object to glyphs of the font file.
/// </summary>
internal sealed class GlyphMapper2 : IRuleEvaluator
{
    private readonly FontObject font;

    private readonly FontFile2 fontFile;

    /// <summary>
    /// Initializes a new instance of the <see cref="GlyphMapper2"/> class.
    /// </summary>
    public GlyphMapper2(FontObject paragraphState, FontFile2 graphicsState)
    {
        // Store the font and the font file
        font = paragraphState;
        fontFile = graphicsState;
    }

    /// <summary>
    /// Maps the character codes of every character in the given range to glyphs of the font file.
    /// </summary>
    /// <param name="operation">Range of characters to process.</param>
    /// <param name="operands">Glyphs of the operation.</param>
    /// <param name="resources">Current state.</param>
    /// <param name="imageManager">Code map used to adjust character codes.</param>
    /// <returns>Boolean value - continue visit or not.</returns>
    public bool TryEvaluate(ITextRange operation, Glyph[] operands, GraphicsState4 resources, CodeMap2 imageManager)
    {
        // Nothing to do when the font provides no mapping data
        bool result = true;
        // With no mapping data the whole range is skipped, and true is still returned so the visit
        // continues.
        if (font.__n6986dd290cd8d50328a491e5() == null)
        {
            return result;
        }

        // Save reference of current text object
        UnicodeMap textObject = font.__naf64ae9e169dfff8304d420d() as UnicodeMap;

        // Run through all characters in current text object
        foreach (uint characterId in textObject.egng().alvu(operation))
        {
            // Obtain the codes of the current character
            List<int> codes = font.__n6986dd290cd8d50328a491e5().furk().__nd5c21f159a1d268f1587acd8(characterId);
            // A character without codes is skipped and leaves the font file untouched.
            if ((codes.Count == 0))
            {
                continue;
            }
            // A single code, or a list that MapAllCodes rejects, falls back to mapping only the
            // first code. MapAllCodes writes nothing before it rejects, so the fallback starts
            // from an unchanged table.
            if (codes.Count <= 1 || !MapAllCodes(codes, resources))
            {
                char c = (char)codes[0];
                Glyph op = textObject.__n16df884a9cea3140c43d6593((int)characterId);
                GlyphMetrics f = font.__nfdba9b1932336ea9e0d8addd().__n089a8b94c4268446c118c8a6().__n7fe438af5a3c804bfdec2caf(op);
                // Characters whose glyph has no metrics stay unmapped.
                if (f == null)
                    continue;
                if (resources.ebvz())
                {
                    bool tmp;
                    // The code map may rewrite c for the current save format before it is stored.
                    imageManager.csod(op, ref c, resources.ebwf(), out tmp);
                }
                MapCode(f, c);
            }
        }

        return result;
    }

    /// <summary>
    /// Maps every code to its glyph; returns false when a glyph cannot be used.
    /// </summary>
    private bool MapAllCodes(List<int> codes, GraphicsState4 sres)
    {
        // When ejvl is false the codes are resolved through ejvi, and that path is accepted only
        // for HTML output.
        bool oneWord = !font.ejvl();

        if (oneWord)
        {
            if (sres.ebwf() != SaveFormat.Html)
            {
                return false;
            }
        }
        // Keyed by glyph, so when several codes share a glyph only the last code is kept.
        var existFonts = new Dictionary<Glyph, GlyphEntry>(codes.Count);
        foreach (var ic in codes)
        {
            Glyph gid;
            if (oneWord)
            {
                gid = font.ejvi(ic);
            }
            else
            {
                gid = font.__nfdba9b1932336ea9e0d8addd().__nba98e4fe8b82839c65d66a26().__n2074a69addb30b4098975e34((uint)ic);
            }
            var ft1 = font.__nfdba9b1932336ea9e0d8addd().__n089a8b94c4268446c118c8a6().__n7fe438af5a3c804bfdec2caf(gid);

            // One unusable code rejects the whole list.
            if (ft1 == null || ConformanceHelper.ebhz(gid))
            {
                return false;
            }
            existFonts[gid] = new GlyphEntry { CharCode = ic, Glyph = ft1 };

        }
        // Reached only after every code passed the checks above, so a rejected list leaves the
        // font file unchanged.
        foreach (var kv in existFonts)
        {
            var dv = kv.Value;
            char newCode = (char)dv.CharCode;
            // Same condition as MapCode: a code is added only when its current lookup in the font
            // file passes ebhz.
            if (ConformanceHelper.ebhz(fontFile.__nba98e4fe8b82839c65d66a26().__n7bfd0437728ecef116668b04(newCode)))
            {
                ushort g2 = fontFile.cgue(dv.Glyph);
                fontFile.__nba98e4fe8b82839c65d66a26().__n6c04551140b4a8a87170a6d6(g2, newCode);
            }
        }
        return true;
    }

    /// <summary>
    /// Maps the character code to the glyph in the font file when its current mapping qualifies.
    /// </summary>
    private void MapCode(GlyphMetrics ft, char newCode)
    {
        // A code whose current lookup fails ebhz keeps its existing mapping.
        if (ConformanceHelper.ebhz(fontFile.__nba98e4fe8b82839c65d66a26().__n7bfd0437728ecef116668b04(newCode)))
        {
            ushort g2 = fontFile.cgue(ft);
            fontFile.__nba98e4fe8b82839c65d66a26().__n6c04551140b4a8a87170a6d6(g2, newCode);
        }
    }

    private sealed class GlyphEntry
    {
        public int CharCode;
        public GlyphMetrics Glyph;
    }
}
