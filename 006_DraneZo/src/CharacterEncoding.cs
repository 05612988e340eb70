/*
 * Builds a 256-slot encoding between character codes and glyph names and fills four tables in
 * step: code to name, name to code, name to index, and index to name. One constructor takes
 * font-side name objects plus a glyph node. The other takes plain strings plus a dictionary of
 * samplers, or no glyphs at all. A default glyph is chosen first, and names with no glyph borrow
 * its code, so several names can share one code; later entries then overwrite earlier ones in
 * namesByCode. After construction the tables are only read, and a missing entry gives a fallback
 * name, -1, or a space.
 */
using System;
using System.Collections.Generic;

internal sealed class CharacterEncoding : EncodingBase
{
    private string name;
    private Dictionary<char?, string> namesByCode = new Dictionary<char?, string>();
    private Dictionary<string, char?> codesByName = new Dictionary<string, char?>();
    private Dictionary<string, int?> indicesByName = new Dictionary<string, int?>();
    /// <summary>
    /// Fixed at 256 slots, so every index written here must be from 0 to 255.
    /// </summary>
    private string[] namesByIndex = new string[256];
    public CharacterEncoding(FontSource2[] names, ElementNode2 glyphs, string encodingName)
    {
        name = encodingName;
        Identifier2 notdefKey = new Identifier2(StringTable2.ezih(936697714));
        Glyph defaultGlyph = null;
        // The default is the glyph under the table's fallback name if present, otherwise the glyph
        // named by names[0]. If neither exists, construction fails with EncodingException.
        if (glyphs.__nac45ba0fb69d3651dfb7dd58(notdefKey))
        {
            defaultGlyph = (Glyph)glyphs.__ned96528c0256a2dc46b7d0d1(notdefKey);
        }
        else if (names[0] is Identifier2 && glyphs.__nac45ba0fb69d3651dfb7dd58((Identifier2)names[0]))
        {
            defaultGlyph = (Glyph)glyphs.__ned96528c0256a2dc46b7d0d1(names[0]);
        }
        else
        {
            throw new EncodingException(StringTable2.ezih(936624293));
        }
        // Only names[0] is type-tested, yet every entry is cast to Identifier2, so all 256 entries
        // must be Identifier2. A name without a glyph takes the default's code. For example, if
        // the names at 10 and 20 both lack glyphs, namesByCode for the default code ends holding
        // the name at 20.
        if (names[0] is Identifier2)
        {
            for (int i = 0; i < 256; i++)
            {
                string text = ((Identifier2)names[i]).__nb2ad29ba93a5c32eaf47706f();
                Glyph glyph = (Glyph)glyphs.__ned96528c0256a2dc46b7d0d1(text);
                if (glyph == null)
                {
                    glyph = defaultGlyph;
                }
                char? key = glyph.__n597d3c7e9ac8a2eabbd715bc();
                namesByCode[key] = text;
                codesByName[text] = key;
                indicesByName[text] = i;
                namesByIndex[i] = text;
            }
            return;
        }
        // Here the code simply equals the position: names[65] is stored under char 65, 'A'.
        for (int j = 0; j < 256; j++)
        {
            string text2 = names[j].ToString();
            namesByCode[(char)j] = text2;
            codesByName[text2] = (char)j;
            indicesByName[text2] = j;
            namesByIndex[j] = text2;
        }
    }

    public CharacterEncoding(string[] names, Dictionary<string, IColorSampler> glyphs, string encodingName, bool addNumericKeys)
    {
        name = encodingName;
        IColorSampler defaultGlyph = null;
        // With no glyphs the mapping is the identity, and names must have at least 256 entries.
        if (glyphs == null || glyphs.Count == 0)
        {
            for (int i = 0; i < 256; i++)
            {
                string text = names[i];
                namesByCode[(char)i] = text;
                codesByName[text] = (char)i;
                indicesByName[text] = i;
                namesByIndex[i] = text;
            }
            return;
        }
        if (glyphs.ContainsKey(StringTable2.ezih(936697714)))
        {
            defaultGlyph = glyphs[StringTable2.ezih(936697714)];
        }
        else if (glyphs.ContainsKey(names[0]))
        {
            defaultGlyph = glyphs[names[0]];
        }
        else
        {
            throw new EncodingException(StringTable2.ezih(936624293));
        }
        // The loop is also bounded by names.Length, so a shorter array leaves the remaining
        // namesByIndex slots null.
        for (int j = 0; j < 256 && j < names.Length; j++)
        {
            IColorSampler glyph = null;
            string text2 = names[j];
            glyphs.TryGetValue(text2, out glyph);
            if (glyph == null)
            {
                glyph = defaultGlyph;
            }
            char? key = glyph.__n597d3c7e9ac8a2eabbd715bc();
            namesByCode[key] = text2;
            codesByName[text2] = key;
            indicesByName[text2] = j;
            namesByIndex[j] = text2;
        }
        if (!addNumericKeys)
        {
            return;
        }
        // Each glyph key other than the fallback name is parsed as an integer that serves as both
        // code and index. A key of "65" maps to char 'A' and slot 65, overwriting whatever the
        // loop above stored there. A non-numeric key makes Convert.ToInt32 throw FormatException,
        // and a value of 256 or more overruns namesByIndex.
        foreach (string text3 in glyphs.Keys)
        {
            if (!text3.Equals(StringTable2.ezih(936697714)))
            {
                int num = Convert.ToInt32(text3);
                namesByCode[(char)num] = text3;
                codesByName[text3] = (char)num;
                indicesByName[text3] = num;
                namesByIndex[num] = text3;
            }
        }
    }

    /// <summary>
    /// A null or unknown code returns the same fallback name used to pick the default glyph.
    /// </summary>
    public override string GetGlyphName(char? code)
    {
        if (code.HasValue)
        {
            if (namesByCode.ContainsKey(code))
            {
                return namesByCode[code];
            }
        }
        return StringTable2.ezih(936697714);
    }

    /// <summary>
    /// Code 0 returns null instead of slot 0. Other codes read the array directly, so a value
    /// outside 0 to 255 throws.
    /// </summary>
    public override string GetGlyphName(int code)
    {
        if (code != 0)
        {
            return namesByIndex[code];
        }
        return null;
    }

    public override int GetCode(string glyphName)
    {
        if (!indicesByName.ContainsKey(glyphName))
        {
            return -1;
        }
        return indicesByName[glyphName].Value;
    }

    public override char GetChar(string glyphName)
    {
        if (!codesByName.ContainsKey(glyphName))
        {
            return ' ';
        }
        return codesByName[glyphName].Value;
    }

    public override string __nff9878936f90576caca52199()
    {
        return name;
    }

    public override string NullName()
    {
        return string.Empty;
    }

    /// <summary>
    /// Counts distinct names, which can be fewer than 256 when names repeat.
    /// </summary>
    public int GetEntryCount()
    {
        return indicesByName.Count;
    }
}
