/*
 * Translates single-byte character codes of a Type 1 font to glyph names, and glyph names to and
 * from Unicode values. The code-to-name table is the StringLookup returned by GetCodeToName. A
 * reverse name-to-code index is built from that table on first use and then cached. Unicode
 * lookups go through a UnicodeMapping that falls back to CodePointClassifier.GetInstance() unless
 * SetUnicodeMap supplied one. Glyphs are identified by name, wrapped in GlyphStringId, rather than
 * by numeric index.
 */
using System;

using Aspose.Font.Glyphs;

namespace Aspose.Font.Type1
{
    /// <summary>
    /// Type1 encoding scheme
    /// </summary>
    public class Type1Encoding : IFontEncoding, ISupportsNameAddressing
    {
        /// <summary>
        /// Cached reverse index, built once from encoding; entries added to encoding after the
        /// first build are not reflected in it.
        /// </summary>
        NameToCodeMap nameToCode;
        Type1Font fontReader;

        StringLookup encoding;

        UnicodeMapping additionalEncodingMapping;

        object lockObject = new object();

        object lockObjectEncodingMapping = new object();

        internal Type1Encoding(Type1Font fontReader)
        {
            this.encoding = new StringLookup();
            this.fontReader = fontReader;
        }

        internal StringLookup GetCodeToName()
        {
            return this.encoding;
        }

        internal UnicodeMapping GetUnicodeMap()
        {
            // Double-checked lazy initialization keeps the common path lock-free and makes
            // concurrent first calls agree on one mapping.
            if (this.additionalEncodingMapping == null)
            {
                lock (this.lockObjectEncodingMapping)
                {
                    if (this.additionalEncodingMapping == null)
                        this.additionalEncodingMapping = CodePointClassifier.GetInstance();
                }
            }
            return this.additionalEncodingMapping;
        }

        internal void SetUnicodeMap(UnicodeMapping additionalEncodingMapping)
        {
            // Each Unicode conversion reads this field afresh, so a replacement takes effect on
            // the next call; the name-to-code index does not depend on it.
            this.additionalEncodingMapping = additionalEncodingMapping;
        }


        /// <summary>
        /// Gets GID correspond to given character code
        /// </summary>
        /// <param name="charCode">Character code</param>
        /// <returns>GID</returns>
        public GlyphId DecodeToGid(uint charCode)
        {
            // A code that is absent from the table yields a GlyphStringId with a null name instead
            // of throwing.
            string glyphName = this.encoding.ContainsKey((int)charCode) ? this.GetCodeToName()[(int)charCode] : null;
            return new GlyphStringId(glyphName);
        }

        public GlyphId DecodeToGidParameterized(IEncodingParameters parameters, uint charCode)
        {
            throw new NotSupportedException();
        }

        public void Encode(uint gid, uint charCode)
        {
            throw new NotSupportedException();
        }

        public uint GidToUnicode(GlyphId gid)
        {
            GlyphStringId gidStr;
            if ((gidStr = gid as GlyphStringId) != null)
            {
                // The mapped value is truncated to 16 bits; a GlyphId of any other kind gives 0.
                return (ushort)this.GetUnicodeMap().GetUnicodeByName(gidStr.Value);
            }
            return 0;
        }

        public GlyphId UnicodeToGid(uint unicode)
        {
            // Candidate names are tried in order; the first one encoded at a code other than 0
            // wins, and NotDefId is returned when none qualifies.
            var nameCount = this.GetUnicodeMap().GetNameCountByUnicode(unicode);
            //find first non-zero glyph
            for (var i = 0; i < nameCount; i++)
            {
                var name = this.GetUnicodeMap().GetNameByUnicode(unicode, i);
                if (this.GetNameToCharCodeIndex().ContainsKey(name))
                {
                    if (GetNameToCharCodeIndex()[name] != 0)
                    {
                        //zero is always .notdef
                        return new GlyphStringId(name);
                        
                    }
                    
                }
            }
            return GlyphStringId.NotDefId;
        }

        public NameToCodeMap GetNameToCharCodeIndex()
        {
            if (this.nameToCode == null)
            {
                lock (this.lockObject)
                {
                    if (this.nameToCode == null)
                    {
                        NameToCodeMap map = new NameToCodeMap();

                        // For each character code, add the mapping from that code's name to its code
                        // to a name dictionary. If a name appears more than once in the encoding vector,
                        // the first occurrence is the one that is encoded.
                        for (int i = 0; i < 256; i++)
                        {
                            // Only codes 0–255 are scanned and null names are skipped; a name at
                            // both 32 and 160 keeps 32.
                            if (this.encoding.ContainsKey((int)i)
                                && this.encoding[(int)i] != null
                                && !map.ContainsKey(this.encoding[(int)i]))
                                map.Add(this.encoding[(int)i], (ushort)i);
                        }

                        // Publishing only the finished map stops threads that pass the unlocked
                        // null check from seeing a partial index.
                        this.nameToCode = map;
                    }
                }
            }

            return this.nameToCode;
        }
    }
}
