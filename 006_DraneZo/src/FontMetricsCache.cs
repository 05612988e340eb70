/*
 * Caches glyph and width arrays per code for one OpenTypeFont. Each code's arrays are filled
 * lazily, on the first GetGlyphs or GetWidths call for it. Both getters share LoadMetrics, which
 * fills the two dictionaries together from one entry list, so index i in one array matches index i
 * in the other. The static helpers test a font or code, or load a repository font matching a
 * code's feature set.
 */
using System;
using System.Collections.Generic;

internal sealed class FontMetricsCache
{
    // Fields
    private OpenTypeFont font;
    private Dictionary<string, GlyphInfo[]> glyphs = new Dictionary<string, GlyphInfo[]>();
    private Dictionary<string, double[]> widths = new Dictionary<string, double[]>();

    // Constructors
    internal FontMetricsCache(OpenTypeFont font)
    {
        this.font = font;

        // Pre-seeded so an empty code returns empty arrays without calling font.GetFeature.
        this.glyphs[string.Empty] = new GlyphInfo[0];
        this.widths[string.Empty] = new double[0];
    }

    // Instance Methods
    internal OpenTypeFont GetDocument()
    {
        return this.font;
    }

    internal static bool HasFontFile(OpenTypeFont font)
    {
        // True only when FontFile3 is present and FontFile2 or FontFile is present too; a null
        // font gives false.
        if (font != null && font.GetTables().GetFontFile3() != null && (font.GetTables().GetFontFile2() != null || font.GetTables().GetFontFile() != null))
        {
            return true;
        }
        return false;
    }

    internal static bool IsBuiltInFont(string code, OpenTypeFont font)
    {
        // An empty code returns false before the resolver is consulted.
        if (code.Length == 0)
        {
            return false;
        }
        FeatureSet fontProgramType = LookupResolver2.FindMatchingCode(font, code);
        // Only the CFF, OpenType and OpenTypeWithCFF feature sets count; any other result gives
        // false.
        if (fontProgramType == FeatureSet.CFF || fontProgramType == FeatureSet.OpenType || fontProgramType == FeatureSet.OpenTypeWithCFF)
        {
            return true;
        }
        return false;
    }

    internal static bool HasResource(OpenTypeFont font, string name)
    {
        OpenTypeFont fbfFontDescriptor = font; string fontName = name;
        // True when a Cmap-kind lookup by this name resolves to a non-null value.
        if (LookupResolver2.ResolveFeature(fbfFontDescriptor, FontTableKind.Cmap, fontName) != null)
        {
            return true;
        }
        return false;
    }

    internal static DraneZo.Text.Font LoadFont(string code)
    {
        FeatureSet fontProgramType = LookupResolver2.ParseCode(code);
        DraneZo.Text.Font aFont = null;
        try
        {
            // Each of the three supported feature sets maps to one repository font. Other kinds,
            // or an exception during lookup, yield null.
            switch (fontProgramType)
            {
                case FeatureSet.CFF:
                {
                    aFont = DraneZo.Text.FontRepository.FindFont(StringDecoder2.GetString(1581146655));
                    break;
                }
                case FeatureSet.OpenType:
                {
                    aFont = DraneZo.Text.FontRepository.FindFont(StringDecoder2.GetString(1580252456));
                    break;
                }
                case FeatureSet.OpenTypeWithCFF:
                {
                    aFont = DraneZo.Text.FontRepository.FindFont(StringDecoder2.GetString(1581146642));
                    break;
                }
                default:
                    return null;
            }
        }
        catch (Exception)
        {
            return null;
        }
        // A found font is still rejected when it cannot encode the code's text.
        if (!FontResolver8.CanEncodeText(aFont.GetNode(), code))
        {
            return null;
        }
        return aFont;
    }

    internal GlyphInfo[] GetGlyphs(string code)
    {
        // Both dictionaries are filled together in LoadMetrics, so checking one key is enough for
        // either getter.
        if (!this.glyphs.ContainsKey(code))
        {
            this.LoadMetrics(code);
        }
        return this.glyphs[code];
    }

    internal double[] GetWidths(string code)
    {
        if (!this.widths.ContainsKey(code))
        {
            this.LoadMetrics(code);
        }
        return this.widths[code];
    }

    private void LoadMetrics(string code)
    {
        // Builds the entry list once and derives both arrays from it, keeping glyphs and widths
        // aligned by index.
        List<ElementState3> widtharray = CollectEntries(this.font.GetFeature(code));
        this.glyphs[code] = this.ToGlyphs(widtharray);
        this.widths[code] = this.ToWidths(widtharray);
    }

    private GlyphInfo[] ToGlyphs(List<ElementState3> entries)
    {
        GlyphInfo[] array = new GlyphInfo[entries.Count];
        for (int i = 0; i < entries.Count; i++)
        {
            array[i] = entries[i].GetOwner();
        }
        return array;
    }

    private double[] ToWidths(List<ElementState3> entries)
    {
        double[] array = new double[entries.Count];
        for (int i = 0; i < entries.Count; i++)
        {
            array[i] = entries[i].GetLayoutState().ToDouble();
        }
        return array;
    }

    private static List<ElementState3> CollectEntries(LayoutItem5 feature)
    {
        List<ElementState3> array = new List<ElementState3>();
        // Null items are skipped; entries from the remaining items are flattened in their original
        // order.
        foreach (AnnotationCollection2 item in feature.GetItems())
        {
            if (item != null)
            {
                foreach (ElementState3 widthdata in item.AllItems())
                {
                    array.Add(widthdata);
                }
            }
        }
        return array;
    }
}
