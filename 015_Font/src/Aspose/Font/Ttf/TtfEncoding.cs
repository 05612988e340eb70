/*
 * Maps between glyph ids and character codes for a TrueType font, using its cmap and post tables.
 * Lookups toward glyph ids use the Unicode cmap subtable when one is found, and glyph names from
 * the post table otherwise. The reverse direction builds a glyph-to-code array from the cmap once
 * and caches it until Encode changes the cmap. A caller can also query a chosen cmap subtable
 * through the parameterized decode.
 */
using System.Linq;
using Aspose.Font.Encoding;
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;
using Aspose.Font.TtfCMapFormats;

namespace Aspose.Font.Ttf
{
    /// <summary>Represents TrueType font encodings.</summary>
    public class TtfEncoding : IFontEncoding
    {
        private TtfFont font;

        /// <summary>
        /// Reverse cmap built on first use, indexed by glyph id, with one entry per glyph counted
        /// in maxp; null means it has to be rebuilt.
        /// </summary>
        private uint[] glyphToUnicode;

        internal TtfEncoding(TtfFont font)
        {
            this.font = font;
        }

        public uint GidToUnicode(GlyphId glyphId)
        {
            GlyphUInt32Id glyphUInt32Id = glyphId as GlyphUInt32Id;
            if (glyphUInt32Id != null)
            {
                TtfCMapFormatBaseTable ttfCMapFormatBaseTable = this.font.TtfTables.CMapTable?.FindUnicodeTable();
                if (ttfCMapFormatBaseTable != null)
                {
                    // The cached array serves every Unicode subtable except platform 3 with
                    // specific id 0, which falls through to the post table glyph names.
                    if (ttfCMapFormatBaseTable.PlatformId != 3 || ttfCMapFormatBaseTable.PlatformSpecificId != 0)
                    {
                        if (this.glyphToUnicode == null)
                        {
                            this.glyphToUnicode = new uint[this.font.TtfTables.MaxpTable.NumGlyphs];
                            uint[] allCodes = ttfCMapFormatBaseTable.GetAllCodes();
                            foreach (uint num in allCodes)
                            {
                                uint glyphIndex = ttfCMapFormatBaseTable.GetGlyphIndex(num);
                                // Glyph 0 and glyph indexes past the maxp count are skipped; when
                                // several codes map to one glyph, the code enumerated last wins.
                                if (glyphIndex != 0 && glyphIndex < this.glyphToUnicode.Length)
                                {
                                    this.glyphToUnicode[(int)glyphIndex] = num;
                                }
                            }
                        }
                        if (glyphUInt32Id.Value >= 0 && glyphUInt32Id.Value < this.font.TtfTables.MaxpTable.NumGlyphs)
                        {
                            return this.glyphToUnicode[(int)glyphUInt32Id.Value];
                        }
                        return 0u;
                    }
                }
                if (this.font.TtfTables.PostTable != null)
                {
                    string glyphName = this.font.TtfTables.PostTable.GetGlyphName(glyphUInt32Id.Value);
                    // A glyph name equal to the decoded constant string gives 0; any other name is
                    // converted to a code, which the cast cuts to 16 bits.
                    if (glyphName != StringDecoder.GetString(1905224490))
                    {
                        return (ushort)CodePointClassifier.GetInstance().geu(glyphName);
                    }
                }
            }
            return 0u;
        }

        public void Encode(uint gid, uint charCode)
        {
            this.font.TtfTables.CMapTable.ApplyRangeToPreferredSubtables(charCode, gid);
            // Clears the cached reverse map so that the next GidToUnicode rebuilds it from the
            // changed cmap.
            this.glyphToUnicode = null;
        }

        public GlyphId UnicodeToGid(uint unicode)
        {
            return DecodeToGid(unicode);
        }

        public GlyphId DecodeToGid(uint unicode)
        {
            TtfCMapFormatBaseTable ttfCMapFormatBaseTable = null;
            if (this.font.TtfTables.CMapTable != null)
            {
                ttfCMapFormatBaseTable = this.font.TtfTables.CMapTable.FindUnicodeTable();
            }
            uint num = 0u;
            if (ttfCMapFormatBaseTable != null)
            {
                // When a Unicode subtable exists, a glyph id is always returned, possibly 0, and
                // the post table is not consulted.
                num = this.LookupGlyphIndex(ttfCMapFormatBaseTable, unicode);
                return new GlyphUInt32Id(num);
            }
            if (this.font.TtfTables.PostTable != null)
            {
                string glyphName = CodePointClassifier.GetInstance().ges(unicode);
                num = this.font.TtfTables.PostTable.GetGlyphIndex(glyphName);
                if (num != 0)
                {
                    return new GlyphUInt32Id(num);
                }
            }
            // The exception is thrown only when the font has neither a cmap nor a post table; if
            // the name lookup simply finds nothing, the result is null.
            if (this.font.TtfTables.CMapTable == null && this.font.TtfTables.PostTable == null)
            {
                throw new EncodingException(StringDecoder.GetString(1905195211));
            }
            return null;
        }

        public GlyphId DecodeToGidParameterized(IEncodingParameters parameters, uint charCode)
        {
            TtfEncodingParameters ttfEncodingParameters = parameters as TtfEncodingParameters;
            GlyphUInt32Id result = null;
            if (ttfEncodingParameters != null)
            {
                // Only the first subtable for the given platform pair is used; an unknown
                // parameter type or a missing pair gives null rather than glyph 0.
                var table = this.font.TtfTables.CMapTable?.GetPlatformTables(ttfEncodingParameters.PlatformId, ttfEncodingParameters.PlatformSpecificId)?.FirstOrDefault();
                if (table != null)
                {
                    result = new GlyphUInt32Id(table.GetGlyphIndex(charCode));
                }
            }
            return result;
        }

        private uint LookupGlyphIndex(TtfCMapFormatBaseTable table, uint code)
        {
            uint num = table.GetGlyphIndex(code);
            // An index at or beyond the font's glyph count becomes 0. A 0 for a code below 256 is
            // retried at 61440 + code, so code 65 is looked up again as 61505.
            if ((long)num < this.font.NumGlyphs)
            {
                if (num == 0 && code < 256)
                {
                    num = table.GetGlyphIndex((ushort)(61440 + code));
                }
            }
            else
            {
                num = 0u;
            }
            return num;
        }
    }
}
