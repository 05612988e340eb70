/*
 * Assigns each glyph a single character code for text output and remembers the choice. Two inverse
 * maps ensure a glyph keeps its code and no code goes to two glyphs. A caller proposes a code; if
 * it is taken or rejected for the save format, a private counter hands out codes upward from
 * U+A880 until one passes. MapText later rewrites text with those codes, falling back to the
 * font's character map for symbol glyphs, then to the original characters. All methods share the
 * counter and maps, so assignment order decides which codes glyphs receive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DraneZo;

internal sealed class GlyphEncoder {
    private IDocumentNode3 font;
    private ComponentRecord2 characterMap;
    /// <summary>
    /// Maps each glyph to its assigned code. Every assign path writes this map together with
    /// glyphs, so the two stay inverse.
    /// </summary>
    private Dictionary<GlyphInfo, int> codes = new Dictionary<GlyphInfo, int>();
    private Dictionary<int, GlyphInfo> glyphs = new Dictionary<int, GlyphInfo>();
    /// <summary>
    /// Next code to hand out when a proposal is rejected. It only increases, and a drawn value is
    /// used up even if it turns out to be taken.
    /// </summary>
    private char nextCode = 'ꢀ';

    /// <summary>
    /// Only an OpenTypeFont gets a character map, and the first record found for the pair (3, 8) is
    /// kept. With no records, or with any other font type, characterMap stays null and MapText
    /// skips that fallback.
    /// </summary>
    public GlyphEncoder(IDocumentNode3 font) {
        this.font = font;
        ComponentRecord2[] records = null;
        if (font is OpenTypeFont openTypeFont) {
            records = openTypeFont.GetTables().GetCharacterMap().FindRecords(3, 8);
        }

        if (records != null && records.Length != 0) {
            characterMap = records[0];
        }
    }

    /// <summary>
    /// Built once for the type. It maps name prefixes to the codes 32 through 126, one key per
    /// code, and only AssignCodeChecked reads it.
    /// </summary>
    private static Dictionary<string, int> standardCodes = CreateStandardCodes();

    private static Dictionary<string, int> CreateStandardCodes() {
        return new Dictionary<string, int> {
            [StringDecoder2.GetString(1581185178)] = 32,
            [StringDecoder2.GetString(1581185193)] = 33,
            [StringDecoder2.GetString(1581185215)] = 34,
            [StringDecoder2.GetString(1581185871)] = 35,
            [StringDecoder2.GetString(1581185881)] = 36,
            [StringDecoder2.GetString(1581185903)] = 37,
            [StringDecoder2.GetString(1581185916)] = 38,
            [StringDecoder2.GetString(1581185807)] = 39,
            [StringDecoder2.GetString(1581185816)] = 40,
            [StringDecoder2.GetString(1581185835)] = 41,
            [StringDecoder2.GetString(1581185845)] = 42,
            [StringDecoder2.GetString(1581185989)] = 43,
            [StringDecoder2.GetString(1581186009)] = 44,
            [StringDecoder2.GetString(1581186028)] = 45,
            [StringDecoder2.GetString(1581186019)] = 46,
            [StringDecoder2.GetString(1581186033)] = 47,
            [StringDecoder2.GetString(1581185924)] = 48,
            [StringDecoder2.GetString(1581185944)] = 49,
            [StringDecoder2.GetString(1581185965)] = 50,
            [StringDecoder2.GetString(1581185958)] = 51,
            [StringDecoder2.GetString(1581185973)] = 52,
            [StringDecoder2.GetString(1581185609)] = 53,
            [StringDecoder2.GetString(1581185629)] = 54,
            [StringDecoder2.GetString(1581185622)] = 55,
            [StringDecoder2.GetString(1581185637)] = 56,
            [StringDecoder2.GetString(1581185656)] = 57,
            [StringDecoder2.GetString(1581185548)] = 58,
            [StringDecoder2.GetString(1581185539)] = 59,
            [StringDecoder2.GetString(1581185554)] = 60,
            [StringDecoder2.GetString(1581185574)] = 61,
            [StringDecoder2.GetString(1581185589)] = 62,
            [StringDecoder2.GetString(1581185738)] = 63,
            [StringDecoder2.GetString(1581185754)] = 64,
            [StringDecoder2.GetString(1581185772)] = 65,
            [StringDecoder2.GetString(1581185767)] = 66,
            [StringDecoder2.GetString(1581185790)] = 67,
            [StringDecoder2.GetString(1581185777)] = 68,
            [StringDecoder2.GetString(1581185672)] = 69,
            [StringDecoder2.GetString(1581185667)] = 70,
            [StringDecoder2.GetString(1581185690)] = 71,
            [StringDecoder2.GetString(1581185709)] = 72,
            [StringDecoder2.GetString(1581185700)] = 73,
            [StringDecoder2.GetString(1581185727)] = 74,
            [StringDecoder2.GetString(1581185718)] = 75,
            [StringDecoder2.GetString(1581172041)] = 76,
            [StringDecoder2.GetString(1581172032)] = 77,
            [StringDecoder2.GetString(1581172059)] = 78,
            [StringDecoder2.GetString(1581172050)] = 79,
            [StringDecoder2.GetString(1581172069)] = 80,
            [StringDecoder2.GetString(1581172092)] = 81,
            [StringDecoder2.GetString(1581172087)] = 82,
            [StringDecoder2.GetString(1581171982)] = 83,
            [StringDecoder2.GetString(1581171969)] = 84,
            [StringDecoder2.GetString(1581171992)] = 85,
            [StringDecoder2.GetString(1581171987)] = 86,
            [StringDecoder2.GetString(1581172010)] = 87,
            [StringDecoder2.GetString(1581172029)] = 88,
            [StringDecoder2.GetString(1581172020)] = 89,
            [StringDecoder2.GetString(1581172175)] = 90,
            [StringDecoder2.GetString(1581172166)] = 91,
            [StringDecoder2.GetString(1581172179)] = 92,
            [StringDecoder2.GetString(1581172194)] = 93,
            [StringDecoder2.GetString(1581172110)] = 94,
            [StringDecoder2.GetString(1581172123)] = 95,
            [StringDecoder2.GetString(1581172133)] = 96,
            [StringDecoder2.GetString(1581172152)] = 97,
            [StringDecoder2.GetString(1581172147)] = 98,
            [StringDecoder2.GetString(1581171786)] = 99,
            [StringDecoder2.GetString(1581171805)] = 100,
            [StringDecoder2.GetString(1581171796)] = 101,
            [StringDecoder2.GetString(1581171823)] = 102,
            [StringDecoder2.GetString(1581171814)] = 103,
            [StringDecoder2.GetString(1581171833)] = 104,
            [StringDecoder2.GetString(1581171824)] = 105,
            [StringDecoder2.GetString(1581171723)] = 106,
            [StringDecoder2.GetString(1581171714)] = 107,
            [StringDecoder2.GetString(1581171733)] = 108,
            [StringDecoder2.GetString(1581171756)] = 109,
            [StringDecoder2.GetString(1581171751)] = 110,
            [StringDecoder2.GetString(1581171774)] = 111,
            [StringDecoder2.GetString(1581171761)] = 112,
            [StringDecoder2.GetString(1581171912)] = 113,
            [StringDecoder2.GetString(1581171907)] = 114,
            [StringDecoder2.GetString(1581171930)] = 115,
            [StringDecoder2.GetString(1581171949)] = 116,
            [StringDecoder2.GetString(1581171940)] = 117,
            [StringDecoder2.GetString(1581171967)] = 118,
            [StringDecoder2.GetString(1581171958)] = 119,
            [StringDecoder2.GetString(1581171849)] = 120,
            [StringDecoder2.GetString(1581171840)] = 121,
            [StringDecoder2.GetString(1581171867)] = 122,
            [StringDecoder2.GetString(1581171858)] = 123,
            [StringDecoder2.GetString(1581171874)] = 124,
            [StringDecoder2.GetString(1581171895)] = 125,
            [StringDecoder2.GetString(1581172545)] = 126
        };
    }

    /// <summary>
    /// Keeps an existing assignment and returns it through code. Otherwise it tries the proposed
    /// code, drawing from the counter while the code is owned by another glyph or unusable for the
    /// format; matchesCode stays false. Example: proposing 'A' when 'A' is free and usable stores
    /// 'A'. If another glyph owns 'A', the glyph gets the next counter value that passes, and
    /// reassigned becomes true.
    /// </summary>
    public void AssignCode(GlyphInfo glyph, ref char code, SaveFormat format, out bool reassigned) {
        bool matchesCode = false;
        char candidate = code;
        reassigned = false;
        if (!codes.ContainsKey(glyph)) {
            while (glyphs.ContainsKey(candidate) || IsUnusableCode(candidate, format, matchesCode)) {
                candidate = NextCode();
                reassigned = true;
            }

            codes[glyph] = candidate;
            glyphs[candidate] = glyph;
            code = candidate;
            return;
        }

        code = (char)codes[glyph];
    }

    /// <summary>
    /// Stricter variant. The proposal may be rewritten before any check, a clash on the proposal is
    /// reported rather than resolved, and unassigned Unicode code points are skipped as well.
    /// </summary>
    public void AssignCodeChecked(GlyphInfo glyph, ref char code, SaveFormat format, out bool reassigned, out bool conflict) {
        bool matchesCode = false;
        char candidate = code;
        reassigned = false;
        conflict = false;
        string glyphName = glyph.ToString();
        // matchesCode is set when the glyph's text equals the decimal value of the proposed code.
        // Example: a glyph whose ToString gives "65", proposed as 'A'. The flag is passed on to
        // the special-range check.
        if (glyphName == ((int)code).ToString()) {
            matchesCode = true;
        }

        // For HTML output, code 173 is replaced by '-' before any other check.
        if (format == SaveFormat.Html && candidate == 173) {
            candidate = '-';
        }

        // For LabelValue2 glyphs, the first standard key (in enumeration order) that prefixes the
        // glyph's text overrides the proposal. This includes overriding the HTML swap above.
        if (glyph is LabelValue2) {
            foreach (KeyValuePair<string, int> pair in standardCodes) {
                if (glyphName.StartsWith(pair.Key)) {
                    candidate = (char)pair.Value;
                    break;
                }
            }
        }

        // An already coded glyph skips every check below and gets its stored code back, even when
        // the proposal clashes.
        if (!codes.ContainsKey(glyph)) {
            // Only the initial proposal is tested here. On a clash the method returns with
            // conflict set, nothing stored and code unchanged.
            if (glyphs.ContainsKey(candidate)) {
                conflict = true;
                return;
            }

            // Counter values must pass all three tests, and no conflict is raised for them.
            while (IsUnusableCode(candidate, format, matchesCode) || IsUnassigned(candidate) || glyphs.ContainsKey(candidate)) {
                candidate = NextCode();
                reassigned = true;
            }

            codes[glyph] = candidate;
            glyphs[candidate] = glyph;
            code = candidate;
            return;
        }

        code = (char)codes[glyph];
    }

    /// <summary>
    /// New glyphs always take counter values, skipping any code already owned, and assigned is true
    /// only in that case. A known glyph gets its stored code back.
    /// </summary>
    public void GetOrAssignCode(GlyphInfo glyph, List<int> usedCodes, SaveFormat format, out char code, out bool assigned) {
        assigned = false;
        if (codes.ContainsKey(glyph)) {
            code = (char)codes[glyph];
            return;
        }

        code = NextCode();
        while (glyphs.ContainsKey(code)) {
            code = NextCode();
        }

        assigned = true;
        codes[glyph] = code;
        glyphs[code] = glyph;
    }

    /// <summary>
    /// Shorthand that checks usability as for PDF and discards the reassigned flag.
    /// </summary>
    public void AssignCode(GlyphInfo glyph, ref char code) {
        AssignCode(glyph, ref code, SaveFormat.Pdf, out bool _);
    }

    /// <summary>
    /// Post-increment returns the current value and then advances, so consecutive calls give
    /// U+A880, U+A881 and so on.
    /// </summary>
    private char NextCode() {
        return nextCode++;
    }

    /// <summary>
    /// A code must first be a valid XML character or count as a non-breaking space for the format.
    /// Only then does the special-range test decide; any code failing that first test is unusable.
    /// </summary>
    private bool IsUnusableCode(char code, SaveFormat format, bool matchesCode) {
        if (PdfUtility.IsValidXmlCharacter(code) || PdfUtility.IsNonBreakingSpace(code, format)) {
            return PdfUtility.IsSpecialGlyphRange(code, matchesCode);
        }

        return true;
    }

    /// <summary>
    /// Relies on the runtime's Unicode tables: a code counts as unassigned when its category is
    /// OtherNotAssigned.
    /// </summary>
    private bool IsUnassigned(char code) {
        return char.GetUnicodeCategory(code) == UnicodeCategory.OtherNotAssigned;
    }

    /// <summary>
    /// Processes only min(glyph count, text length) positions, so surplus glyphs or characters are
    /// dropped; 3 glyphs and 5 characters give 3 characters. At each position it prefers the
    /// glyph's assigned code. Next comes a nonzero character-map translation of a symbol glyph's
    /// raw value cast to ushort, then the original character.
    /// </summary>
    public string MapText(GlyphInfo[] glyphInfos, string text) {
        int count = Math.Min(glyphInfos.Length, text.Length);
        StringBuilder builder = new StringBuilder(count);
        for (int i = 0; i < count; i++) {
            GlyphInfo glyph = glyphInfos[i];
            SymbolKey symbol = glyph as SymbolKey;
            if (glyph != null && codes.ContainsKey(glyph)) {
                builder.Append((char)codes[glyph]);
            } else if (symbol != null && characterMap != null && characterMap.Translate((ushort)symbol.GetRawValue()) != 0u) {
                builder.Append((char)characterMap.Translate((ushort)symbol.GetRawValue()));
            } else {
                builder.Append(text[i]);
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Makes the same choice per element as the array overload, across every element, and writes
    /// the rebuilt string back with SetKey. The key must have an entry at each index that falls
    /// through to it.
    /// </summary>
    public void MapText(ElementBinder binder) {
        StringBuilder builder = new StringBuilder(binder.GetElements().Count);
        for (int i = 0; i < binder.GetElements().Count; i++) {
            GlyphInfo glyph = binder.GetElements()[i].GetGlyph();
            SymbolKey symbol = glyph as SymbolKey;
            if (glyph != null && codes.ContainsKey(glyph)) {
                builder.Append((char)codes[glyph]);
                continue;
            }

            if (symbol != null && characterMap != null && characterMap.Translate((ushort)symbol.GetRawValue()) != 0u) {
                builder.Append((char)characterMap.Translate((ushort)symbol.GetRawValue()));
            } else {
                builder.Append(binder.GetKey()[i]);
            }
        }

        binder.SetKey(builder.ToString());
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made through it bypass the glyphs
    /// reverse map.
    /// </summary>
    public Dictionary<GlyphInfo, int> GetCodeMap() {
        return codes;
    }
}
