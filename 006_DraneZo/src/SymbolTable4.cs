/*
 * Builds a 256-slot encoding that links codes, glyph names and characters in both directions. It
 * builds from either message entries plus a font dictionary, or a differences array plus a glyph
 * list. Each code's name is written into four lookup tables. A name missing from the font or list
 * takes the character of .notdef, or of the code-0 name. Failed lookups fall back to ".notdef",
 * -1, a space or null.
 */
using System;
using System.Collections.Generic;

internal sealed class SymbolTable4 : GlyphNameTable2 {
    private string glyphPrefix;
    private Dictionary<char?, string> namesByChar = new Dictionary<char?, string>();
    private Dictionary<string, char?> charsByName = new Dictionary<string, char?>();
    private Dictionary<string, int?> codesByName = new Dictionary<string, int?>();
    private string[] namesByCode = new string[256];

    public SymbolTable4(ProtocolMessage[] reg, ConfigTable basefont, string encodingName) {
        glyphPrefix = encodingName;
        var notdefName = new StringLiteral(".notdef");
        TextItem notdefItem = null;
        // .notdef is preferred, then the glyph named at code 0; if the font has neither, the
        // constructor throws.
        if (basefont.HasKey(notdefName)) {
            notdefItem = (TextItem)basefont.__n262aba43d16d80bf256e52cd((ProtocolMessage)notdefName);
        } else if (basefont.HasKey((StringLiteral)reg[0])) {
            notdefItem = (TextItem)basefont.__n262aba43d16d80bf256e52cd((ProtocolMessage)((StringLiteral)reg[0]));
        } else {
            throw new CanvasException("missing notdef");
        }

        int i;
        // Only reg[0] is type-tested; if it is a StringLiteral, all 256 entries are cast and
        // looked up, so reg needs 256 entries.
        if (reg[0] is StringLiteral) {
            for (i = 0; i < 256; i++) {
                var text = ((StringLiteral)reg[i]).GetText();
                TextItem item = (TextItem)basefont.__n262aba43d16d80bf256e52cd(text);
                if (item == null) {
                    item = notdefItem;
                }

                // Several names can share one character; the later code overwrites namesByChar for
                // that key, while the name-keyed tables keep one entry per name.
                char? key = item.__nf88ebce98bcb57e1bec81f20();
                namesByChar[key] = text;
                charsByName[text] = key;
                codesByName[text] = i;
                namesByCode[i] = text;
            }

            return;
        }

        // Here code i maps to char i and is named by the entry's text.
        for (i = 0; i < 256; i++) {
            var text2 = reg[i].ToString();
            namesByChar[(char)i] = text2;
            charsByName[text2] = (char)i;
            codesByName[text2] = i;
            namesByCode[i] = text2;
        }
    }

    public SymbolTable4(string[] differences, Dictionary<string, IPointSample> glyphList, string encodingName, bool include) {
        glyphPrefix = encodingName;
        int i;
        if (glyphList == null || glyphList.Count == 0) {
            // Without a glyph list, names map straight to codes and chars by position, reading at
            // most 256 entries.
            for (i = 0; i < 256 && i < differences.Length; i++) {
                var text = differences[i];
                namesByChar[(char)i] = text;
                charsByName[text] = (char)i;
                codesByName[text] = i;
                namesByCode[i] = text;
            }

            return;
        }

        IPointSample notdefGlyph = null;
        if (glyphList.ContainsKey(".notdef")) {
            notdefGlyph = glyphList[".notdef"];
        } else {
            if (!glyphList.ContainsKey(differences[0])) {
                throw new CanvasException("missing notdef");
            }

            notdefGlyph = glyphList[differences[0]];
        }

        for (i = 0; i < 256 && i < differences.Length; i++) {
            var text2 = differences[i];
            IPointSample glyph = null;
            glyphList.TryGetValue(text2, out glyph);
            if (glyph == null) {
                glyph = notdefGlyph;
            }

            char? key = glyph.__nf88ebce98bcb57e1bec81f20();
            namesByChar[key] = text2;
            charsByName[text2] = key;
            codesByName[text2] = i;
            namesByCode[i] = text2;
        }

        // When include is set, every key except .notdef is parsed as a decimal code; "65"
        // registers code 65 and char 'A', and a non-numeric key makes Convert.ToInt32 throw.
        if (!include) {
            return;
        }

        foreach (var s in glyphList.Keys) {
            if (s.Equals(".notdef")) {
                continue;
            }

            var num = Convert.ToInt32(s);
            namesByChar[(char)num] = s;
            charsByName[s] = (char)num;
            codesByName[s] = num;
            namesByCode[num] = s;
        }
    }

    public override string NameForCode(char? code) {
        // A null char or one not in the table gives ".notdef".
        return code.HasValue && namesByChar.ContainsKey(code) ? namesByChar[code] : ".notdef";
    }

    public override string NameForCode(int code) {
        // Code 0 returns null; other codes index the array directly, so codes outside 0..255
        // throw.
        return code != 0 ? namesByCode[code] : null;
    }

    public override int LookupCode(string name) {
        return codesByName.ContainsKey(name) ? codesByName[name].Value : (-1);
    }

    public override char LookupChar(string glypheName) {
        return charsByName.ContainsKey(glypheName) ? charsByName[glypheName].Value : ' ';
    }

    public override string GetGlyphPrefix() {
        return glyphPrefix;
    }

    public override string GetEncodingName() {
        return string.Empty;
    }

    public int SymbolCount() {
        // Counts distinct names, so duplicate names across codes bring it below the number of
        // codes filled.
        return codesByName.Count;
    }
}
