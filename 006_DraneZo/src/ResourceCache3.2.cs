using System;
using System.Collections.Generic;

/// <summary>
/// Represent collection of mapping for font portions
/// </summary>
internal sealed class ResourceCache3
{
    private readonly FontFile2 _font;
    private Dictionary<string, Glyph[]> _sequences = new Dictionary<string, Glyph[]>();
    private Dictionary<string, double[]> _maxWidths = new Dictionary<string, double[]>();

    /// <summary>
    /// The empty sequence is seeded with empty arrays, so an empty string never reaches the font.
    /// </summary>
    internal ResourceCache3(FontFile2 font)
    {
        _font = font;
        _sequences[String.Empty] = new Glyph[0];
        _maxWidths[String.Empty] = new double[0];
    }

    /// <summary>
    /// Base pdf font
    /// </summary>
    internal FontFile2 GetResources()
    {
        return _font;
    }

    #region Private methods
    internal static bool HasFontResources(FontFile2 f)
    {
        // A font counts as having resources only when it has a base encoding and also differences
        // or a built-in encoding. A null font gives false.
        return f != null
               && f.GetEncodingInfo().GetBaseEncoding() != null
               && (f.GetEncodingInfo().GetDifferences() != null ||
                   f.GetEncodingInfo().GetBuiltInEncoding() != null);
    }

    internal static bool IsStandardFont(string fontName, FontFile2 f)
    {
        // An empty name is rejected before the type lookup. Only the three Ru kinds count as
        // standard.
        if (fontName.Length == 0)
            return false;
        var fontType = KindResolver.GetStandardFontType(f, fontName);
        if (fontType == ElementKind6.RuCourier || fontType == ElementKind6.RuTimes || fontType == ElementKind6.RuHelvetica)
            return true;
        return false;
    }

    internal static bool HasResource(FontFile2 f, string fontName)
    {
        return KindResolver.FindFontEntry(f, OpenTypeTableKind.Family, fontName) != null;
    }

    internal static DraneZo.Text.Font LoadFont(string name)
    {
        // Returns null when the name is not one of the three standard kinds, when the repository
        // lookup throws, or when the font found does not match the requested name.
        var fontType = KindResolver.GetStandardFontTypeByName(name);
        DraneZo.Text.Font f = null;
        try
        {
            switch (fontType)
            {
                case ElementKind6.RuCourier:
                    f = DraneZo.Text.FontRepository.FindFont(StringTable5.Lookup(-844126929));
                    break;
                case ElementKind6.RuTimes:
                    f = DraneZo.Text.FontRepository.FindFont(StringTable5.Lookup(-845080579));
                    break;
                case ElementKind6.RuHelvetica:
                    f = DraneZo.Text.FontRepository.FindFont(StringTable5.Lookup(-844126926));
                    break;
                default: return null;
            }
        }
        catch (System.Exception) { return null; }
        // The repository may hand back a substitute, so its source is checked against the name.
        if (!FontLookup2.IsMatch(f.ResolveSource(), name))
            return null;
        return f;
    }
    #endregion

    /// <summary>
    /// Gets the font mappings for the specified sequence.
    /// </summary>
    /// <param name="c">The sequence.</param>
    /// <returns>The collection of font mappings.</returns>
    internal Glyph[] GetGlyphs(string c)
    {
        // Glyphs and widths are built together by one call, so a miss in either dictionary fills
        // both. The cached array itself is returned, and changes made by a caller stay in the
        // cache.
        if (!_sequences.ContainsKey(c))
            GenerateSequences(c);
        return _sequences[c];
    }

    /// <summary>
    /// Gets the widths mapping for the specified sequence.
    /// </summary>
    /// <param name="c">The sequence.</param>
    /// <returns>The collection of widths mapping.</returns>
    internal double[] GetWidths(string c)
    {
        if (!_maxWidths.ContainsKey(c))
            GenerateSequences(c);
        return _maxWidths[c];
    }

    /// <summary>
    /// Gets the collection of characters by the fonts.
    /// </summary>
    /// <param name="arr">The sequence.</param>
    private void GenerateSequences(string arr)
    {
        // Both arrays come from the same flattened list, so index i in the glyph array and in the
        // width array describe the same entry.
        List<GlyphEntry> chars = GetPortions(_font.GetCharInfos(arr));
        _sequences[arr] = GetGlyphMap(chars);
        _maxWidths[arr] = GetWidtMap(chars);
    }

    /// <summary>
    /// Gets the collection of glyphs mapping.
    /// </summary>
    /// <param name="chars">The characters storage.</param>
    /// <returns>The glyphs mapping.</returns>
    private Glyph[] GetGlyphMap(List<GlyphEntry> chars)
    {
        Glyph[] arr = new Glyph[chars.Count];
        for (int i = 0; i < chars.Count; ++i)
            arr[i] = chars[i].GetGlyph();
        return arr;
    }

    /// <summary>
    /// Gets the collection of widths mapping.
    /// </summary>
    /// <param name="chars">The characters storage.</param>
    /// <returns>The wodths mapping.</returns>
    private double[] GetWidtMap(List<GlyphEntry> chars)
    {
        double[] arr = new double[chars.Count];
        for (int i = 0; i < chars.Count; ++i)
            arr[i] = chars[i].GetWidth().GetValue();
        return arr;
    }

    /// <summary>
    /// Gets the portion of based font by the characters.
    /// </summary>
    /// <param name="chars">The characters.</param>
    /// <returns>The collection of based font portions.</returns>
    private static List<GlyphEntry> GetPortions(ItemCursor chars)
    {
        List<GlyphEntry> res = new List<GlyphEntry>();
        // Null runs are skipped. Entries keep the order of the runs and of the entries within each
        // run.
        foreach (CharacterRun el in chars.GetItems())
        {
            if (el != null)
                foreach (GlyphEntry subEl in el.GetEntries())
                    res.Add(subEl);
        }
        return res;
    }
}
