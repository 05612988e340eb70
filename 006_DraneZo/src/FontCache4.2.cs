/*
 * Caches fonts embedded as assembly resources and resolves a requested family, size and style to a
 * parsed font, with system fonts as the last resort. On first use, or after a reload request,
 * EnsureInitialized reads an embedded XML table into sourceEntries, matches embedded resource
 * names against it, and parses each match into fontsByKey under a hash of family, size and style.
 * GetFont walks a chain of lookups through these maps and ends in LoadFallbackFont. The maps are
 * static and shared by the whole process, and syncRoot serialises loading and most reads of
 * fontsByKey and fallbackFonts.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Security;
using System.Xml;

[SecurityCritical]
internal sealed class FontCache4
{
    /// <summary>
    /// System font family names plus the titles of the registered embedded fonts; stays null until
    /// LoadInstalledFamilies builds it.
    /// </summary>
    private static List<string> installedFamilies;
    private static bool reloadRequested = false;
    /// <summary>
    /// Keyed by ComputeKey; each value holds two entries under fixed lookup keys, the manifest
    /// resource name and the parsed font, so a font can be returned as cached or parsed again from
    /// its resource.
    /// </summary>
    private static readonly Dictionary<int, Dictionary<string, object>> fontsByKey = new();
    /// <summary>
    /// Maps a key from the XML table, which is the tail of a resource name, to its family, size,
    /// style and name; several keys may share one entry object.
    /// </summary>
    private static readonly Dictionary<string, FontSourceEntry> sourceEntries = new();
    /// <summary>
    /// System fonts loaded by LoadFallbackFont, keyed by name and style at a fixed size of 10, so
    /// one parse serves every size.
    /// </summary>
    private static readonly Dictionary<int, ElementBase5> fallbackFonts = new();
    private static readonly string sourceTableName = StringTable5.Lookup(-843612408);
    /// <summary>
    /// Volatile so that the unlocked first check in EnsureInitialized sees a write made under the
    /// lock or by RequestReload on another thread.
    /// </summary>
    private static volatile bool initialized = false;
    private static object syncRoot = new();

    /// <summary>
    /// The unlocked test keeps the common path lock-free, and the second test under syncRoot stops
    /// two threads that both saw false from loading twice. The table must load before resources are
    /// collected, because CollectFontResources looks up each resource in sourceEntries. A reload
    /// overwrites existing keys in both maps and never clears them, so entries it no longer
    /// produces remain.
    /// </summary>
    private static void EnsureInitialized()
    {
        if (initialized)
        {
            return;
        }

        lock (syncRoot)
        {
            if (initialized)
            {
                return;
            }

            LoadSourceTable();
            RegisterFonts(CollectFontResources());
            initialized = true;
            reloadRequested = false;
        }
    }

    /// <summary>
    /// Only marks the cache stale; the reload itself happens on the next call that runs
    /// EnsureInitialized. A second request before then is ignored, because reloadRequested stays
    /// true until EnsureInitialized clears it.
    /// </summary>
    public static void RequestReload()
    {
        if (reloadRequested)
        {
            return;
        }

        reloadRequested = true;
        initialized = false;
    }

    /// <summary>
    /// Returns null when no embedded font was registered under exactly this family, size and style;
    /// otherwise it returns the shared instance parsed at registration.
    /// </summary>
    internal static ElementBase5 GetCachedFont(string name, int em, FontStyle fontStyle)
    {
        EnsureInitialized();
        int tag = ComputeKey(name, em, fontStyle);
        lock (syncRoot)
        {
            if (!fontsByKey.TryGetValue(tag, out Dictionary<string, object> dict))
            {
                return null;
            }

            return (ElementBase5)dict[StringTable5.Lookup(-843612359)];
        }
    }

    /// <summary>
    /// The body runs once per process: after installedFamilies is set, later calls return at once,
    /// so fonts registered by a later reload are not appended.
    /// </summary>
    private static void LoadInstalledFamilies()
    {
        lock (syncRoot)
        {
            if (installedFamilies != null)
            {
                return;
            }

            installedFamilies = GetInstalledFamilies();
            foreach (Dictionary<string, object> entry in fontsByKey.Values)
            {
                installedFamilies.Add(((ElementBase5)entry[StringTable5.Lookup(-843612359)]).GetTitle());
            }
        }
    }

    /// <summary>
    /// Replaces the family's trailing digits with the size and returns that name if it is in the
    /// list: "Sans12" with em 10 becomes "Sans10". Otherwise the requested name is returned
    /// unchanged.
    /// </summary>
    internal static string FindFontFamilyName(string requestedFamily, int em)
    {
        EnsureInitialized();
        LoadInstalledFamilies();
        string baseName = TrimTrailingDigits(requestedFamily) + em;
        foreach (string installedFont in installedFamilies)
        {
            if (installedFont.Equals(baseName))
            {
                return installedFont;
            }
        }

        return requestedFamily;
    }

    /// <summary>
    /// Returns an empty or partial list instead of throwing if the system font collection cannot be
    /// read; each family is disposed after its name is copied.
    /// </summary>
    private static List<string> GetInstalledFamilies()
    {
        List<string> result = new();
        try
        {
            using InstalledFontCollection fontCollection = new();
            FontFamily[] ff = fontCollection.Families;
            for (int i = 0; i < ff.Length; i++)
            {
                using FontFamily family = ff[i];
                result.Add(family.Name);
            }
        }
        catch (System.Exception)
        {
        }

        return result;
    }

    /// <summary>
    /// Cuts at the last non-digit, so "Sans12" gives "Sans". An empty name, or one made only of
    /// digits, comes back unchanged because the loop never finds a non-digit.
    /// </summary>
    private static string TrimTrailingDigits(string name)
    {
        int last = name.Length;
        string truncate = name;
        for (int i = last - 1; i >= 0; --i)
        {
            if (!char.IsDigit(name[i]))
            {
                truncate = name.Substring(0, i + 1);
                break;
            }
        }

        return truncate;
    }

    /// <summary>
    /// Width is the sum of the characters' advance widths and height is the tallest glyph bounding
    /// box, both scaled to the font size. An empty string gives width 0 and height -1.
    /// </summary>
    internal static FontBounds MeasureText(string s, FontMetrics5 state)
    {
        EnsureInitialized();
        float length = 0f;
        float maxHeight = -1;
        foreach (char c in s)
        {
            SizeF size = MeasureChar(c, state);
            maxHeight = System.Math.Max(maxHeight, size.Height);
            length = length + size.Width;
        }

        return new FontBounds(length, maxHeight);
    }

    /// <summary>
    /// Converts font units by multiplying by the font size and dividing by units per em: an advance
    /// of 1000 at size 12 with 2000 units per em gives 6.
    /// </summary>
    private static SizeF MeasureChar(char c, FontMetrics5 state)
    {
        GlyphInfo cmapEntry = state.GetFontInfo().GetFont().GetCharMap().GetGlyph(c);
        GlyphMetrics glyphMetric = state.GetGlyphSource().GetGlyphMetrics(new Version2((uint)cmapEntry.GetGlyphIndex()));
        BoundsRect2 boundingBox = glyphMetric.GetBounds();
        return new SizeF(cmapEntry.GetAdvanceWidth() * state.GetFontInfo().GetFontSize() / glyphMetric.GetUnitsPerEm(), boundingBox.GetHeight() * state.GetFontInfo().GetFontSize() / glyphMetric.GetUnitsPerEm());
    }

    /// <summary>
    /// Root children with the expected element name are families carrying a name attribute; their
    /// matching children are fonts whose child elements each hold one value as text. The key
    /// element stores the entry object itself, so size, style and name elements that come after it
    /// still update the stored entry. A missing name attribute, a non-numeric size or an unknown
    /// style throws.
    /// </summary>
    private static void LoadSourceTable()
    {
        using Stream sourceTableStream = PlatformHelper.OpenEmbeddedResourceIn(sourceTableName, StringTable5.Lookup(-844749097), typeof(CharacterClassifier).Assembly);
        XmlDocument document = new();
        // With no resolver, the parser does not fetch external DTDs or entities that the document
        // refers to.
        document.XmlResolver = null;
        document.Load(sourceTableStream);
        if (document.DocumentElement is null)
        {
            return;
        }

        foreach (XmlNode familyNode in document.DocumentElement.ChildNodes)
        {
            if (familyNode.Name != StringTable5.Lookup(-844748934))
            {
                continue;
            }

            string familyName = familyNode.Attributes[StringTable5.Lookup(-844749392)].Value;
            foreach (XmlNode fontNode in familyNode.ChildNodes)
            {
                if (fontNode.Name == StringTable5.Lookup(-844748956))
                {
                    FontSourceEntry info = new(familyName);
                    foreach (XmlNode attNode in fontNode.ChildNodes)
                    {
                        string value = attNode.ChildNodes[0].InnerText;
                        string attName = attNode.Name;
                        if (attName == StringTable5.Lookup(-844749243))
                        {
                            sourceEntries[value] = info;
                        }
                        else if (attName == StringTable5.Lookup(-844729154))
                        {
                            info.Size = int.Parse(value);
                        }
                        else if (attName == StringTable5.Lookup(-844747323))
                        {
                            info.Style = ParseFontStyle(value);
                        }
                        else if (attName == StringTable5.Lookup(-844749392))
                        {
                            info.Name = value;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Two different spellings both map to bold italic; any other unmatched text throws
    /// ArgumentException with that text in the message.
    /// </summary>
    private static FontStyle ParseFontStyle(string text)
    {
        if (text == StringTable5.Lookup(-844885327))
        {
            return FontStyle.Regular;
        }

        if (text == StringTable5.Lookup(-844878981))
        {
            return FontStyle.Bold;
        }

        if (text == StringTable5.Lookup(-844715348))
        {
            return FontStyle.Italic;
        }

        if (text == StringTable5.Lookup(-843612214) || text == StringTable5.Lookup(-843612200))
        {
            return FontStyle.Bold | FontStyle.Italic;
        }

        throw new System.ArgumentException(StringTable5.Lookup(-843612170) + text + StringTable5.Lookup(-843612280));
    }

    /// <summary>
    /// Keeps resources whose names start with a prefix built from two table strings, and keys each
    /// one by the part after the last dot at or before index Length - 5. For "Res.Fonts.Sans.ttf"
    /// the search starts at index 13, finds the dot at 9 and gives "Sans.ttf". A key missing from
    /// sourceEntries makes the indexer throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<string, FontSourceEntry> CollectFontResources()
    {
        Dictionary<string, FontSourceEntry> fontStreams = new();
        Assembly assembly = Assembly.GetExecutingAssembly();
        string[] resNames = ResourceHelper.GetResourceNames(assembly);
        string nameTemplate = string.Format(StringTable5.Lookup(-844903623), StringTable5.Lookup(-844749097), StringTable5.Lookup(-843614140));
        foreach (string name in resNames)
        {
            if (name.StartsWith(nameTemplate))
            {
                using System.IO.Stream resourceStream = assembly.GetManifestResourceStream(name);
                int offset = name.Length - 3 - 2;
                int lastIndex = name.LastIndexOf('.', offset);
                string key = name.Substring(lastIndex + 1);
                FontSourceEntry value = sourceEntries[key];
                fontStreams.Add(name, value);
            }
        }

        return fontStreams;
    }

    /// <summary>
    /// Each resource is parsed at once; when two resources share family, size and style, only the
    /// later one stays.
    /// </summary>
    private static void RegisterFonts(Dictionary<string, FontSourceEntry> fontStreams)
    {
        foreach (string key in fontStreams.Keys)
        {
            FontSourceEntry value = fontStreams[key];
            int tag = ComputeKey(value.FamilyName, value.Size, value.Style);
            Dictionary<string, object> dict = new();
            dict[StringTable5.Lookup(-843614118)] = key;
            dict[StringTable5.Lookup(-843612359)] = LoadFontResource(key);
            fontsByKey[tag] = dict;
        }
    }

    /// <summary>
    /// Tries in order: the exact key, the name adjusted by FindFontFamilyName, the family resolved
    /// through the table, the same family at size 10, and finally a system font. The first non-null
    /// result wins. The third and fourth steps parse the resource again and do not return the
    /// cached instance.
    /// </summary>
    internal static ElementBase5 GetFont(string name, int em, FontStyle fontStyle)
    {
        EnsureInitialized();
        ElementBase5 gly = GetCachedFont(name, em, fontStyle);
        if (gly != null)
        {
            return gly;
        }

        string name2 = FindFontFamilyName(name, em);
        gly = GetCachedFont(name2, em, fontStyle);
        if (gly != null)
        {
            return gly;
        }

        gly = FindByResolvedName(name2, em, fontStyle);
        if (gly != null)
        {
            return gly;
        }

        gly = FindByDefaultSize(name2, em, fontStyle);
        if (gly != null)
        {
            return gly;
        }

        return LoadFallbackFont(name, fontStyle);
    }

    /// <summary>
    /// The second check under the lock lets a thread that lost the race between the two locks
    /// return the other thread's font, so Add never sees a duplicate key.
    /// </summary>
    private static ElementBase5 LoadFallbackFont(string name, FontStyle fontStyle)
    {
        int tag = ComputeKey(name, 10, fontStyle);
        ElementBase5 gyph;
        lock (syncRoot)
        {
            if (fallbackFonts.TryGetValue(tag, out gyph))
            {
                return gyph;
            }
        }

        lock (syncRoot)
        {
            if (fallbackFonts.TryGetValue(tag, out gyph))
            {
                return gyph;
            }

            ElementBase5 result = ParseFontStream(FontFactory.GetDefault().ResolveFont(name, fontStyle, string.Empty).GetSource().GetStream());
            fallbackFonts.Add(tag, result);
            return result;
        }
    }

    /// <summary>
    /// Makes three passes with looser tests: name, size and style all match; name and style match
    /// at any size; name matches in regular style. The first match in enumeration order wins, and
    /// an unmatched name comes back as given.
    /// </summary>
    internal static string ResolveFamilyName(string name, int em, FontStyle fs)
    {
        EnsureInitialized();
        foreach (FontSourceEntry se in sourceEntries.Values)
        {
            if (se.Name == name && se.Size == em && se.Style == fs)
            {
                return se.FamilyName;
            }
        }

        foreach (FontSourceEntry se in sourceEntries.Values)
        {
            if (se.Name == name && se.Style == fs)
            {
                return se.FamilyName;
            }
        }

        foreach (FontSourceEntry se in sourceEntries.Values)
        {
            if (se.Name == name && se.Style == FontStyle.Regular)
            {
                return se.FamilyName;
            }
        }

        return name;
    }

    /// <summary>
    /// Returns null when the resolved key was never registered; otherwise it parses the font again
    /// from its resource name.
    /// </summary>
    private static ElementBase5 FindByResolvedName(string name, int em, FontStyle fontStyle)
    {
        int tag = ComputeKey(ResolveFamilyName(name, em, fontStyle), em, fontStyle);
        Dictionary<string, object> dict;
        lock (syncRoot)
        {
            if (!fontsByKey.TryGetValue(tag, out dict))
            {
                return null;
            }
        }

        return LoadFontResource((string)dict[StringTable5.Lookup(-843614118)]);
    }

    /// <summary>
    /// Tries size 10 in the requested style first, then in regular.
    /// </summary>
    private static ElementBase5 FindByDefaultSize(string name, int em, FontStyle fontStyle)
    {
        int tag = ComputeKey(name, 10, fontStyle);
        Dictionary<string, object> dict;
        lock (syncRoot)
        {
            if (!fontsByKey.TryGetValue(tag, out dict))
            {
                tag = ComputeKey(name, 10, FontStyle.Regular);
                if (!fontsByKey.TryGetValue(tag, out dict))
                {
                    return null;
                }
            }
        }

        return LoadFontResource((string)dict[StringTable5.Lookup(-843614118)]);
    }

    /// <summary>
    /// Returns a table key, or null if none matches, trying the style and size, regular at that
    /// size, the style at size 10, then regular at size 10. It matches FamilyName, where
    /// ResolveFamilyName matches Name.
    /// </summary>
    internal static string ResolveFontName(string name, FontStyle fs, float em)
    {
        EnsureInitialized();
        string key = FindFontKey(name, fs, em);
        if (key != null)
        {
            return key;
        }

        key = FindFontKey(name, FontStyle.Regular, em);
        if (key != null)
        {
            return key;
        }

        key = FindFontKey(name, fs, 10);
        if (key != null)
        {
            return key;
        }

        return FindFontKey(name, FontStyle.Regular, 10);
    }

    /// <summary>
    /// The float size equals the stored int only when it is a whole number, so 10.5 never matches.
    /// </summary>
    private static string FindFontKey(string name, FontStyle fs, float em)
    {
        string key = null;
        foreach (KeyValuePair<string, FontSourceEntry> entry in sourceEntries)
        {
            FontSourceEntry font = entry.Value;
            if (font.FamilyName == name && font.Style == fs && font.Size == em)
            {
                key = entry.Key;
                break;
            }
        }

        return key;
    }

    /// <summary>
    /// Reads from the assembly that called this method, so the resource must be in the caller's
    /// assembly. The whole stream is read into memory before it is passed to the parser along with
    /// url.
    /// </summary>
    internal static FontData2 ReadEmbeddedFont(string url)
    {
        using (System.IO.Stream responseStream = PlatformHelper.OpenEmbeddedResourceIn(StringTable5.Lookup(-843614140) + url, StringTable5.Lookup(-844749097), Assembly.GetCallingAssembly()))
        {
            byte[] resByte = StreamCopier.ReadAllBytes(responseStream);
            FontParser fontParser = new();
            StreamSource seFont = new ByteArraySource(resByte);
            return fontParser.Parse(seFont, url);
        }
    }

    /// <summary>
    /// Only IOException is caught and turned into null; other failures propagate.
    /// </summary>
    internal static ElementBase5 LoadFontResource(string themeFont)
    {
        try
        {
            System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(themeFont);
            using (stream)
            {
                return ParseFontStream(stream);
            }
        }
        catch (System.IO.IOException)
        {
        }

        return null;
    }

    /// <summary>
    /// Reads exactly stream.Length bytes, so the stream must report its length, and the data is
    /// always treated as TrueType.
    /// </summary>
    internal static ElementBase5 ParseFontStream(Stream stream)
    {
        FontFile3 source = new(FontFormat2.TTF, new ByteArraySource2(new BinaryReader(stream).ReadBytes((int)stream.Length)));
        return ElementBase5.Create(source);
    }

    /// <summary>
    /// The 17/37 combine wraps on overflow in the default unchecked context. String hash codes may
    /// differ between processes, so these keys are only meaningful within one run.
    /// </summary>
    internal static int ComputeKey(string name, int size, FontStyle fs)
    {
        int tag = 17;
        tag = (37 * tag) + name.GetHashCode();
        tag = (37 * tag) + size.GetHashCode();
        tag = (37 * tag) + fs.GetHashCode();
        return tag;
    }
}
