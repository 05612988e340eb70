using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

internal sealed class FontRegistry4 : GlyphProviderBase
{
    internal bool Flag;
    internal IList<Exception> Errors;
    private NavigableDictionary<string, CompositeKey7> families;
    internal ConfigTable entries;

    /// <summary>Initializes a new instance of the FontRegistry4 class.</summary>
    /// <param name="sources">Font sources to manage.</param>
    internal FontRegistry4(StreamSourceBase[] sources)
    {
        this.entries = new ConfigTable(true);
        this.families = new NavigableDictionary<string, CompositeKey7>();
        this.ProcessAll(sources);
        // Two built-in faces are loaded after the supplied sources. Where a style key collides,
        // the later registration replaces the earlier one in the family table.
        this.RegisterEmbeddedFont(string.Format(StringDecoder2.GetString(1580224335), StringDecoder2.GetString(1580224349)));
        this.RegisterEmbeddedFont(string.Format(StringDecoder2.GetString(1580224335), StringDecoder2.GetString(1580224366)));
    }

    #region Static Fields

    private static readonly string ItalicSuffix = StringDecoder2.GetString(1580580566);

    private static readonly string ObliqueSuffix = StringDecoder2.GetString(1580224268);

    private static readonly string BoldSuffix = StringDecoder2.GetString(1580570268);

    private static readonly string LightSuffix = StringDecoder2.GetString(1580665426);

    private static readonly string ThinSuffix = StringDecoder2.GetString(1580467904);

    /// <summary>Suffix collection.</summary>
    private static readonly string[] StyleSuffixes = new string[]
    {
        ItalicSuffix,
        ObliqueSuffix,
        StringDecoder2.GetString(1580570282),
        BoldSuffix,
        StringDecoder2.GetString(1580570248),
        StringDecoder2.GetString(1580714667),
        StringDecoder2.GetString(1580224256),
        LightSuffix,
        ThinSuffix,
        StringDecoder2.GetString(1580470177),
        StringDecoder2.GetString(1580224278),
        StringDecoder2.GetString(1580224289),
        StringDecoder2.GetString(1580470223),
        StringDecoder2.GetString(1580224310),
        StringDecoder2.GetString(1580224458)
    };

    /// <summary>Minimum number of matching characters for a suffix to count as a style.</summary>
    public static int MinimumMatchLength = 3;

    #endregion Static Fields
    #region Methods

    /// <summary>
    /// Loads the specified resource stream as the font.
    /// </summary>
    /// <param name="resourceName">Name of the resource.</param>
    internal void RegisterEmbeddedFont(string resourceName)
    {
        byte[] buffer = null;

        using (Stream stream = EmbeddedResourceLoader.OpenEmbeddedResource(
            StringDecoder2.GetString(1580224478) + resourceName,
            StringDecoder2.GetString(1580209977),
            Assembly.GetExecutingAssembly()))
        {
            // The resource is copied fully into memory so the stream can be disposed before the
            // face is parsed.
            byte[] localBuffer = UtilityHelpers.ReadAllBytes(stream);
            buffer = localBuffer;
        }

        ByteArrayStream fontStream = new ByteArrayStream(buffer);
        this.ProcessItem(fontStream);
    }

    public override ItemSettings CreateFont(
        string name,
        System.Drawing.FontStyle style,
        bool strict)
    {
        // The face is resolved in up to three steps: the requested name, then one default family,
        // then a second family. ResolveFace never returns null only if the last family is
        // registered, and otherwise dereferencing Target would throw.
        KeyedEntry cacheEntry = this.ResolveFace(name, style);

        if (cacheEntry == null)
        {
            cacheEntry = this.ResolveFace(StringDecoder2.GetString(1580727311), System.Drawing.FontStyle.Regular);
        }

        if (cacheEntry == null)
        {
            cacheEntry = this.ResolveFace(StringDecoder2.GetString(1580210152), System.Drawing.FontStyle.Regular);
        }

        ItemSettings font = cacheEntry.Target;
        // Target caches the created font on the entry, so each face is built once; later calls
        // return the same object.
        if (font == null)
        {
            // The font is created and cached under the shared lock, but the null check runs
            // outside it, so two threads may both build the font and the last assignment wins.
            lock (this.SyncRoot())
            {
                font = this.GetFont(cacheEntry.Owner, cacheEntry.Label);
                // Bold is simulated only when the face itself lacks bold and bold (with or without
                // italic) was requested; the italic bit of the result is never applied here.
                var computedStyle = ComputeStyleFlags(cacheEntry.Key, style);
                if (computedStyle == System.Drawing.FontStyle.Bold
                    || computedStyle == (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))
                {
                    // OR-ing keeps any style the loaded font already had.
                    var fs = font.GetStyle() | System.Drawing.FontStyle.Bold;
                    font.SetStyle(fs);
                }

                cacheEntry.Target = font;
            }
        }

        return font;
    }

    /// <summary>
    /// Gets the alternative font to be used if base font could not be found.
    /// </summary>
    /// <param name="style">FontStyle of the necessary font.</param>
    /// <returns>The necessary font.</returns>
    public override ItemSettings CreateFallbackFont(System.Drawing.FontStyle style)
    {
        ItemSettings font = this.CreateFont(StringDecoder2.GetString(1580727311), style, true);
        return font;
    }

    /// <summary>
    /// Gets the first font with Regular style that can be created from the registered families.
    /// </summary>
    /// <returns>Some font, or null if none could be created.</returns>
    public override ItemSettings CreateDefaultFont()
    {
        ItemSettings font = null;
        // Families are tried in the table's key order, and the first font that can be created
        // wins.
        foreach (var fontDefinition in this.families.Values)
        {
            font = this.CreateFont(fontDefinition.GetLabel(), System.Drawing.FontStyle.Regular, true);
            if (font != null)
            {
                return font;
            }
        }

        return null;
    }

    /// <summary>
    /// Registers the font faces contained in the specified source.
    /// </summary>
    /// <param name="source">Font source.</param>
    protected override void ProcessItem(StreamSourceBase source)
    {
        SettingEntry[] items = this.GetLayouts(source);

        if (items != null)
        {
            foreach (SettingEntry item in items)
            {
                var name = item.GetKey();
                var style = item.GetValue();
                // Faces whose resource name has any character above 255 are skipped entirely and
                // never reach the entries table.
                if (ContainsWideChars(style))
                {
                    continue;
                }

                // The full resource name is recorded even when the later parsing changes the
                // family or style.
                this.entries.SetEntry(new TextSegment2(style, true), new TextSegment2(style, true));
                // When the resource name begins with the family name, the rest becomes the style.
                // Leading separators are trimmed and every inner space is removed, so "Name - Semi
                // Bold" gives "SemiBold".
                if (style.StartsWith(name, StringComparison.Ordinal))
                {
                    var suffix = style.Substring(name.Length);
                    if (suffix.Length == 0)
                    {
                        style = string.Empty;
                    }
                    else
                    {
                        suffix = suffix.TrimStart('-', '.', ' ');
                        var indexOf = suffix.IndexOf(' ');
                        while (indexOf >= 0)
                        {
                            suffix = suffix.Substring(0, indexOf) + suffix.Substring(indexOf + 1);
                            indexOf = suffix.IndexOf(' ');
                        }

                        style = suffix;
                    }
                }
                else
                {
                    style = string.Empty;
                }

                // An empty style can come either from an exact name match or from a resource name
                // that does not begin with the family. In both cases the family name itself is
                // searched for a style token.
                if (style.Length == 0)
                {
                    var familyAndStyle = SplitFaceAndStyle(name);
                    if (familyAndStyle != null)
                    {
                        name = familyAndStyle[0];
                        style = familyAndStyle[1];
                    }
                }

                // The raw resource name, not the parsed style, is stored as the entry's resource.
                this.AddFace(
                    name,
                    item.GetValue(),
                    style,
                    item.GetOwner());
            }
        }
    }

    /// <summary>
    /// Gets the style that has to be simulated for the face with the specified suffix.
    /// </summary>
    /// <param name="suffix">Suffix.</param>
    /// <param name="style">Requested style.</param>
    /// <returns>The style to simulate.</returns>
    internal static System.Drawing.FontStyle ComputeStyleFlags(string suffix, System.Drawing.FontStyle style)
    {
        // The result is built from enum bit values: 1 is Bold and 2 is Italic. For a bold-named
        // face, 1 is set when the caller did not ask for bold.
        int count = 0;

        if (suffix.Contains(BoldSuffix)
            && style != System.Drawing.FontStyle.Bold
            && style != (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))
        {
            count++;
        }

        // When the suffix has text after the bold token, that remainder is compared position by
        // position with the light and thin tokens. At least MinimumMatchLength matches adds the
        // italic bit. For example, a remainder that matches 3 leading characters of the light
        // token qualifies with the default of 3.
        if (count == 1 && suffix.Length > BoldSuffix.Length)
        {
            // This assumes the bold token sits at the start of the suffix; the code takes the part
            // after its length without checking where the token is.
            suffix = suffix.Substring(BoldSuffix.Length);
            int diffLight = CountMatchingChars(LightSuffix, suffix);
            if (diffLight == 0)
            {
                diffLight = CountMatchingChars(ThinSuffix, suffix);
            }

            if (diffLight >= MinimumMatchLength
                && style != System.Drawing.FontStyle.Italic
                && style != (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))
            {
                count += 2;
            }
        }
        else
        {
            // Without bold text after it, a light or thin token anywhere in the suffix adds the
            // italic bit unless italic was already requested.
            if ((suffix.Contains(LightSuffix) || suffix.Contains(ThinSuffix))
                && style != System.Drawing.FontStyle.Italic
                && style != (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))
            {
                count += 2;
            }
        }

        System.Drawing.FontStyle retStyle = (System.Drawing.FontStyle)count;
        return retStyle;
    }

    /// <summary>
    /// Divide font alias to the font family and style.
    /// </summary>
    /// <param name="alias">Font alias.</param>
    /// <returns>Array of 2 strings: first = font family name, second = font style name; null if no style is found.</returns>
    internal static string[] SplitFaceAndStyle(string alias)
    {
        string[] familyAndStyle = null;

        // Bold takes precedence: if a bold token is present, a light or thin token is ignored, and
        // the italic or oblique tokens are checked only when neither is present.
        int istart = IndexOfBoldToken(alias);
        int istarto = IndexOfSemiBoldToken(alias);
        int istarth;
        if (istart > -1 || istarto > -1)
        {
            if (istart > -1)
            {
                familyAndStyle = SplitNameAt(alias, istart);
            }
            else if (istarto > -1)
            {
                familyAndStyle = SplitNameAt(alias, istarto);
            }
        }
        else
        {
            istarth = IndexOfLightToken(alias);
            if (istarth > -1)
            {
                familyAndStyle = SplitNameAt(alias, istarth);
            }
        }

        return familyAndStyle;
    }

    /// <summary>
    /// Split font name to the font family name and style name.
    /// </summary>
    /// <param name="alias">Name of the font.</param>
    /// <param name="start">The start of style name.</param>
    /// <returns>Font name split to the font family name (first) and style name (second).</returns>
    internal static string[] SplitNameAt(string alias, int start)
    {
        // Scans left from just before the token. The first non-letter arms the scan, and the next
        // letter found marks the last character of the family, so separators between family and
        // style are dropped.
        int index = start - 1;
        bool skipLetters = false;

        for (int i = index; i > -1; i--)
        {
            var chat = alias[i];
            if (char.IsLetter(chat))
            {
                if (skipLetters)
                {
                    index = i;
                    break;
                }
            }
            else
            {
                skipLetters = true;
            }
        }

        // With no separator before the token, index stays at start - 1, so the family is
        // everything before the token and the style begins at the token start.
        var rightAlias = alias.Substring(0, index + 1);
        var style = alias.Substring(skipLetters ? index + 2 : index + 1)
            .Replace(StringDecoder2.GetString(1580706615), string.Empty);

        if (style.EndsWith(StringDecoder2.GetString(1580224490)))
        {
            // Removes a fixed two-character ending; this relies on the decoded ending being
            // exactly two characters long.
            style = style.Substring(0, style.Length - 2);
        }

        string[] packRightAlisAndStyle = { rightAlias, style };
        return packRightAlisAndStyle;
    }

    /// <summary>
    /// Finds the start of the bold style token.
    /// </summary>
    /// <param name="alias">Font name.</param>
    /// <returns>0-based index of the token. Return -1 if not found.</returns>
    internal static int IndexOfBoldToken(string alias)
    {
        // Contains followed by IndexOf scans twice; the second token is searched only when the
        // first is absent, so the first token wins even if the other comes earlier.
        var istartTemp = alias.Contains(BoldSuffix) ? alias.IndexOf(BoldSuffix, StringComparison.Ordinal) : alias.IndexOf(StringDecoder2.GetString(1580697670), StringComparison.Ordinal);
        int istart = istartTemp;

        return istart;
    }

    /// <summary>
    /// Finds the start of the light or thin style token.
    /// </summary>
    /// <param name="alias">Font name.</param>
    /// <returns>0-based index of the token. Return -1 if not found.</returns>
    internal static int IndexOfSemiBoldToken(string alias)
    {
        // Light is searched before thin; the first token found decides where the name is split.
        var istart = alias.Contains(LightSuffix) ? alias.IndexOf(LightSuffix, StringComparison.Ordinal) : alias.IndexOf(StringDecoder2.GetString(1580224509), StringComparison.Ordinal);
        if (istart == -1)
        {
            istart = alias.Contains(ThinSuffix) ? alias.IndexOf(ThinSuffix, StringComparison.Ordinal) : alias.IndexOf(StringDecoder2.GetString(1580669411), StringComparison.Ordinal);
        }

        return istart;
    }

    /// <summary>
    /// Finds the start of the italic or oblique style token.
    /// </summary>
    /// <param name="alias">Font name.</param>
    /// <returns>0-based index of the token. Return -1 if not found.</returns>
    internal static int IndexOfLightToken(string alias)
    {
        var istart = alias.Contains(ItalicSuffix) ? alias.IndexOf(ItalicSuffix, StringComparison.Ordinal) : alias.IndexOf(StringDecoder2.GetString(1580224499), StringComparison.Ordinal);
        if (istart == -1)
        {
            istart = alias.Contains(ObliqueSuffix) ? alias.IndexOf(ObliqueSuffix, StringComparison.Ordinal) : alias.IndexOf(StringDecoder2.GetString(1580224385), StringComparison.Ordinal);
        }

        return istart;
    }

    /// <summary>
    /// Gets font resources collection.
    /// </summary>
    /// <returns> Font resources collection.</returns>
    public ConfigTable GetEntries()
    {
        ConfigTable gi = this.entries;
        return gi;
    }

    /// <summary>
    /// Gets table of font families for which fonts are currently loaded.
    /// </summary>
    /// <returns>Table of font families for which fonts are currently loaded.</returns>
    internal NavigableDictionary<string, CompositeKey7> GetFamilies()
    {
        NavigableDictionary<string, CompositeKey7> gi = this.families;
        return gi;
    }

    /// <summary>
    /// Adds new font resource to font resources collection.
    /// </summary>
    /// <param name="styleName">Font resource alias</param>
    /// <param name="fonts">Source that actually contains desired font resource.</param>
    public void AddFace(string styleName, StreamSourceBase fonts)
    {
        var alias = ParseFaceName(styleName);
        CompositeKey7 fontFamily = null;
        if (this.families.ContainsKey(alias[0]))
        {
            fontFamily = this.families[alias[0]];
        }
        else
        {
            fontFamily = new CompositeKey7(alias[0]);
            this.families[alias[0]] = fontFamily;
        }

        // A single-element alias registers the unstyled face under the empty key, which
        // SelectEntry and FindFace use for Regular.
        if (alias.Length == 1)
        {
            fontFamily.GetEntries()[string.Empty] = new KeyedEntry(alias[0], styleName, string.Empty, fonts);
        }
        else
        {
            fontFamily.GetEntries()[alias[1]] = new KeyedEntry(alias[0], styleName, alias[1], fonts);
        }
    }

    /// <summary>
    /// Adds new font resource to font resources collection.
    /// </summary>
    /// <param name="familyName">Font resource family name</param>
    /// <param name="resource">Font resource name</param>
    /// <param name="style">Font resource style</param>
    /// <param name="fonts">Source that actually contains desired font resource</param>
    public void AddFace(string familyName, string resource, string style, StreamSourceBase fonts)
    {
        CompositeKey7 fontFamily = null;
        if (this.families.ContainsKey(familyName))
        {
            fontFamily = this.families[familyName];
        }
        else
        {
            fontFamily = new CompositeKey7(familyName);
            this.families[familyName] = fontFamily;
        }

        // A later face with the same family and style replaces the earlier one silently.
        fontFamily.GetEntries()[style] = new KeyedEntry(familyName, resource, style, fonts);
    }

    /// <summary>
    /// Divide <paramref name="alias"/> into font family name and styles.
    /// </summary>
    /// <param name="alias">Font alias (name)</param>
    /// <returns>First = font family name, then the font style names.</returns>
    internal static string[] ParseFaceName(string alias)
    {
        string[] familyAndStyle;
        var familyAndStyleTemp = SplitFaceAndStyle(alias);

        if (familyAndStyleTemp != null)
        {
            // Multiple styles are separated by hyphens and empty pieces are dropped, so the result
            // may have length 1 even when a style token was found.
            var aliases = familyAndStyleTemp[1].Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            var famArray = new string[aliases.Length + 1];

            famArray[0] = familyAndStyleTemp[0];
            for (var i = 0; i < aliases.Length; i++)
            {
                famArray[i + 1] = aliases[i];
            }

            familyAndStyle = famArray;
        }
        else
        {
            familyAndStyle = new string[1];
            familyAndStyle[0] = alias;
        }

        return familyAndStyle;
    }

    /// <summary>
    /// Splits a single family name into name and style at the style token, if there is one.
    /// </summary>
    /// <param name="inAlias">Alias - first element is the name, the rest are the styles.</param>
    /// <returns>The corrected family name and styles.</returns>
    internal static string[] SplitFamilyName(string[] inAlias)
    {
        string[] result = inAlias;
        if (inAlias.Length == 1)
        {
            var indexOf = IndexOfSemiBoldToken(inAlias[0]);
            // A token at index 0 or 1 leaves the name unsplit, so a family name is always at least
            // two characters long.
            if (indexOf > 1)
            {
                result = new string[2];
                result[0] = inAlias[0].Substring(0, indexOf);
                result[1] = inAlias[0].Substring(indexOf);
            }
        }

        return result;
    }

    /// <summary>
    /// Gets the styles table for the font family.
    /// </summary>
    /// <param name="familyName">Name of the font family.</param>
    /// <returns>The styles table for the font family.</returns>
    internal CompositeKey7 GetFamily(string familyName)
    {
        // The indexer is used directly, so an unknown family is not turned into null here.
        CompositeKey7 fontFamily = this.families[familyName];
        return fontFamily;
    }

    /// <summary>
    /// Gets the right font entry for specified alias.
    /// </summary>
    /// <param name="alias">The alias.</param>
    /// <param name="style">The style of the necessary font.</param>
    /// <returns>The entry with necessary style, or null.</returns>
    public KeyedEntry FindFace(string alias, System.Drawing.FontStyle style)
    {
        var familyAndStyle = ParseFaceName(alias);
        if (familyAndStyle[0].Equals(StringDecoder2.GetString(1580498014)))
        {
            familyAndStyle[0] = StringDecoder2.GetString(1580727886);
        }
        else if (familyAndStyle[0].Equals(StringDecoder2.GetString(1580665056)))
        {
            familyAndStyle[0] = StringDecoder2.GetString(1580224405);
        }

        CompositeKey7 name = this.families.GetValueOrDefault(familyAndStyle[0]);
        if (name == null)
        {
            // Only one unknown family name is redirected to the default family; any other unknown
            // name yields null, so the caller falls back to nearest-name matching.
            if (familyAndStyle[0].Equals(StringDecoder2.GetString(1580224417)))
            {
                name = this.families.GetValueOrDefault(StringDecoder2.GetString(1580727311));
                if (name == null)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        var styleKey = string.Empty;
        // The empty key is the entry registered for a face with no style suffix; it is looked up
        // only when the alias has no style and Regular is asked for.
        if (familyAndStyle.Length != 1 || style != System.Drawing.FontStyle.Regular)
        {
            if (style != System.Drawing.FontStyle.Regular)
            {
                // A non-regular request overrides any style parsed from the alias; the enum's flag
                // name has a separator removed to form the key, e.g. "Bold, Italic" becomes one
                // token.
                styleKey = style.ToString().Replace(StringDecoder2.GetString(1580704150), string.Empty);
            }
            else
            {
                // Only reached when the alias carried a style and Regular was requested, so index
                // 1 exists.
                styleKey = familyAndStyle[1];
            }
        }

        KeyedEntry cacheEntry = name.GetEntries().GetValueOrDefault(styleKey);

        if (cacheEntry != null)
        {
            return cacheEntry;
        }
        else if (styleKey.Equals(ThinSuffix))
        {
            cacheEntry = name.GetEntries().GetValueOrDefault(LightSuffix);
            if (cacheEntry != null)
            {
                return cacheEntry;
            }
        }
        else if (styleKey.Equals(LightSuffix))
        {
            cacheEntry = name.GetEntries().GetValueOrDefault(ThinSuffix);
            if (cacheEntry != null)
            {
                return cacheEntry;
            }
        }

        // Used when no exact key exists: finds a key that contains the requested style and no
        // other known suffix, so a plain style is preferred over a combined one.
        cacheEntry = FindUnqualifiedEntry(name.entries, styleKey);

        if (cacheEntry == null)
        {
            int diffl = 0;
            int diffr = 0;
            // CeilingEntry can return the exact key, which has already been ruled out, so this
            // pair is effectively the nearest keys at or above the requested style, each compared
            // by position-wise character matches.
            KeyedEntry pl = name.GetEntries().CeilingEntry(styleKey).Value;
            KeyedEntry pr = name.GetEntries().HigherEntry(styleKey).Value;

            if (pl != null)
            {
                diffl = CountMatchingChars(styleKey, pl.Key);
            }

            if (pr != null)
            {
                diffr = CountMatchingChars(styleKey, pr.Key);
            }

            // Pick whichever neighbour shares more leading positions with the requested style; on
            // a tie the higher key wins, and if both lookups are null the result is null.
            cacheEntry = diffr < diffl ? pl : pr;
        }

        return cacheEntry;
    }

    /// <summary>
    /// Finds the entry whose key contains the specified style and no other known style suffix.
    /// </summary>
    /// <param name="first">Table of entries by style.</param>
    /// <param name="conditions">Style to look for.</param>
    /// <returns>The found entry, or null.</returns>
    private KeyedEntry FindUnqualifiedEntry(NavigableDictionary<string, KeyedEntry> first, string conditions)
    {
        KeyedEntry entry = null;
        bool ibackup;
        string[] suffix;

        // Returns the first acceptable key in the table's iteration order; the requested style
        // itself is skipped when checking for other suffixes.
        foreach (string key in first.Keys)
        {
            string key2 = key;
            // An empty condition is contained in every key, so any key without a known suffix
            // qualifies.
            if (!key2.Contains(conditions))
            {
                continue;
            }

            ibackup = true;
            suffix = StyleSuffixes;
            int j = 0;

            while (j < suffix.Length)
            {
                string suff2 = suffix[j];
                if (suff2.Equals(conditions))
                {
                    j++;
                    continue;
                }

                if (key2.Contains(suff2))
                {
                    ibackup = false;
                    break;
                }

                j++;
            }

            if (ibackup)
            {
                entry = first.GetValueOrDefault(key2);
                break;
            }
        }

        return entry;
    }

    /// <summary>
    /// Searches the nearest style of the font from left. Left means:
    /// R -> Regular
    /// B -> Bold
    /// I -> Italic
    /// Sb -> SemiBold
    /// Si -> SemiItalic
    /// </summary>
    /// <param name="alias">Resource alias.</param>
    /// <param name="style">Requested style.</param>
    /// <returns>Nearest visually style font from left.</returns>
    public KeyedEntry FindPreviousFace(string alias, System.Drawing.FontStyle style)
    {
        string[] familyAndStyle = ParseFaceName(alias);
        KeyedEntry found;
        // CeilingEntry may return the family itself, which FindFace has already failed to match by
        // style; the null Key marks that no family was found.
        var gig = this.families.CeilingEntry(familyAndStyle[0]);
        if (gig.Key == null)
        {
            found = null;
        }
        else
        {
            CompositeKey7 name = gig.Value;
            found = this.SelectEntry(familyAndStyle, name, style);
        }

        return found;
    }

    /// <summary>
    /// Searches the nearest style of the font from right. Right means:
    /// R -> Regular
    /// B -> Bold
    /// I -> Italic
    /// Sb -> SemiBold
    /// Si -> SemiItalic
    /// </summary>
    /// <param name="alias">Resource alias.</param>
    /// <param name="style">Requested style.</param>
    /// <returns>Nearest visually style font from right.</returns>
    public KeyedEntry FindNextFace(string alias, System.Drawing.FontStyle style)
    {
        string[] familyAndStyle = ParseFaceName(alias);
        KeyedEntry found;
        var gith = this.families.HigherEntry(familyAndStyle[0]);
        if (gith.Key == null)
        {
            found = null;
        }
        else
        {
            CompositeKey7 name = gith.Value;
            found = this.SelectEntry(familyAndStyle, name, style);
        }

        return found;
    }

    /// <summary>
    /// Searches the most visually similar entry of the family.
    /// </summary>
    /// <param name="familyAndStyle">
    /// Font family and style: <c>[Family,Style1,Style2,...]</c>
    /// </param>
    /// <param name="name">Family entry.</param>
    /// <param name="style">Requested style.</param>
    /// <returns>The most similar entry.</returns>
    private KeyedEntry SelectEntry(
        string[] familyAndStyle,
        CompositeKey7 name,
        System.Drawing.FontStyle style)
    {
        KeyedEntry found;
        // A suffix not in StyleSuffixes is treated as part of the name, so a Regular request goes
        // to the unstyled entry, or null if there is none.
        if ((familyAndStyle.Length == 1 || !this.IsStyleSuffix(familyAndStyle[1]))
            && style == System.Drawing.FontStyle.Regular)
        {
            if (name.GetEntries().ContainsKey(string.Empty))
            {
                found = name.GetEntries()[string.Empty];
            }
            else
            {
                found = null;
            }
        }
        else
        {
            // An explicit style in the alias overrides the requested enum style.
            var styleKey = style.ToString().Replace(StringDecoder2.GetString(1580704150), string.Empty);
            if (familyAndStyle.Length > 1)
            {
                styleKey = familyAndStyle[1];
            }

            if (name.GetEntries().ContainsKey(styleKey))
            {
                found = name.GetEntries()[styleKey];
            }
            else
            {
                var backup = name.GetEntries().CeilingEntry(styleKey);
                if (backup.Key != null)
                {
                    found = backup.Value;
                }
                else
                {
                    backup = name.GetEntries().HigherEntry(styleKey);

                    if (backup.Key != null)
                    {
                        found = backup.Value;
                    }
                    else
                    {
                        // This last fallback yields null if the family has no unstyled entry.
                        found = name.GetEntries().GetValueOrDefault(string.Empty);
                    }
                }
            }
        }

        return found;
    }

    private bool IsStyleSuffix(string firstAlpha)
    {
        foreach (var code in StyleSuffixes)
        {
            if (code.Equals(firstAlpha))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gets the entry with the closest style of the font.
    /// </summary>
    /// <param name="alias">The alias of the font.</param>
    /// <param name="style">The necessary style.</param>
    /// <returns>The entry found, falling back to the default font.</returns>
    public KeyedEntry ResolveFace(string alias, System.Drawing.FontStyle style)
    {
        KeyedEntry entry = this.FindFace(alias, style);

        if (entry == null)
        {
            // Both neighbours are looked up by family name order, one at or above the family name
            // and one strictly above it.
            var leftTry = this.FindPreviousFace(alias, style);
            var rightTry = this.FindNextFace(alias, style);
            var diffleft = 0;
            var diffright = 0;

            if (leftTry != null)
            {
                diffleft = CountMatchingChars(alias, leftTry.Name);
            }

            if (rightTry != null)
            {
                diffright = CountMatchingChars(alias, rightTry.Name);
            }

            // Fewer than 4 position-wise matching characters on both sides counts as no real
            // match, so the default family is used instead of an unrelated neighbour.
            if (diffleft < 4 && diffright < 4)
            {
                entry = this.FindFace(StringDecoder2.GetString(1580727311), style);
            }
            else
            {
                // Ties go to the right-hand neighbour; if only one side was found, its count beats
                // the other's 0.
                entry = diffright < diffleft ? leftTry : rightTry;
            }
        }

        return entry;
    }

    /// <summary>Counts the positions where both strings have the same character.</summary>
    /// <param name="a">A.</param>
    /// <param name="b">B.</param>
    /// <returns>Matching characters count.</returns>
    internal static int CountMatchingChars(string a, string b)
    {
        int gig = 0;

        // Only aligned positions are compared, so a shift by one character can give 0 even for
        // nearly equal strings.
        for (int i = 0; i < a.Length && i < b.Length; i++)
        {
            if (a[i] == b[i])
            {
                gig++;
            }
        }

        return gig;
    }

    private static bool ContainsWideChars(string text)
    {
        foreach (char ch in text.ToCharArray())
        {
            // Any character beyond the single-byte Latin-1 range counts as wide.
            if (ch > 255)
            {
                return true;
            }
        }

        return false;
    }

    #endregion
}

/// <summary>
/// Operator that appends an arc between two tangents to the current path.
/// </summary>
[Serializable]
internal sealed class ArcConnectorShape : ElementSet
{
    private bool initialized = false;

    public ArcConnectorShape()
    {
        // initialized is a per-instance field that starts false, so this check always passes in a
        // new instance.
        if (!initialized)
        {
            this.InitializeArgumentTypes();
            initialized = true;
        }
    }

    #pragma warning disable S1186
    /// <summary>Initializes a new instance of the <see cref="ArcConnectorShape"/> class.</summary>
    /// <param name="info">Information about serialization.</param>
    /// <param name="context">Context of serialization.</param>
    public ArcConnectorShape(SerializationInfo info, StreamingContext context)
    {
    }
    #pragma warning restore S1186

    #region Methods

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580233115);
    }

    private void InitializeArgumentTypes()
    {
        this.allowedTypes = new Type[] { typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3) };
    }

    /// <summary>
    /// Reads the operands and appends the arc to the current path.
    /// </summary>
    /// <param name="processor">Context which processes the operation.</param>
    /// <returns>Always true.</returns>
    public override bool Process(ExecutionContext processor)
    {
        var currentPoint = processor.GetCurrentScope().GetCurrentPoint();
        if (!currentPoint.HasValue)
        {
            // Without a current point there is no start for the first tangent, so an error is
            // reported and the operands are left on the stack.
            ProtocolMessage.SendError(processor, new BlankStringRule());
        }
        else
        {
            // Operands are popped in reverse order: the radius comes off first, then the second
            // point, then the first tangent point.
            var r = processor.PeekDnh().ToSingle();
            var y2 = processor.PeekDnh().ToSingle();
            var x2 = processor.PeekDnh().ToSingle();
            var y3 = processor.PeekDnh().ToSingle();
            var x3 = processor.PeekDnh().ToSingle();

            BuildArcPath(
                currentPoint.Value,
                new PointF(x3, y3),
                new PointF(x2, y2),
                r,
                processor).Dispose();
        }

        return true;
    }

    /// <summary>
    /// Creates GraphicsPath of an arc.
    /// </summary>
    /// <param name="zeroPoint">Start point of an original line.</param>
    /// <param name="tThird">T3.</param>
    /// <param name="tPoint">T-point.</param>
    /// <param name="radius">Radius.</param>
    /// <param name="processor">Context whose current path receives the arc.</param>
    /// <returns>The arc path.</returns>
    public static GraphicsPath BuildArcPath(PointF zeroPoint, PointF tThird, PointF tPoint, double radius, ExecutionContext processor)
    {
        var angle_1 = Math.Atan2(zeroPoint.Y - tThird.Y, zeroPoint.X - tThird.X);
        var angle_2 = Math.Atan2(tPoint.Y - tThird.Y, tPoint.X - tThird.X);

        // angleDiff is angle between tangents and some may be negative
        // convert the angle into range [-PI,PI]
        var angleDiff = angle_2 - angle_1;
        // After this adjustment the two tangent directions differ by at most PI, so their average
        // is the inner bisector. For example, 170 and -170 degrees become 170 and 190, giving a
        // bisector of 180.
        if (angleDiff > Math.PI)
        {
            angle_2 -= 2 * Math.PI;
        }
        else if (angleDiff < -Math.PI)
        {
            angle_2 += 2 * Math.PI;
        }

        // Bisector of original tangents
        var angle = (angle_1 + angle_2) / 2;

        // Angle between above bisector and tangent
        var halfAngle = Math.Abs(angle_2 - angle);

        // Distance from the tangents' intersection to the center of the arc
        var diagonal = radius / Math.Sin(halfAngle);

        // Now center of the arc is calculated
        var c_x = tThird.X + (diagonal) * Math.Cos(angle);
        var c_y = tThird.Y + (diagonal) * Math.Sin(angle);

        // Angles of both tangents are corrected by 90 degrees to match arc angles
        if (angle_1 < angle_2)
        {
            angle_1 -= (Math.PI / 2.0);
            angle_2 += (Math.PI / 2.0);
        }
        else
        {
            angle_1 += (Math.PI / 2.0);
            angle_2 -= (Math.PI / 2.0);
        }

        // All angles are converted from radians to degrees and all
        // are flipped because PDF coordinate space is
        // upside down in comparison with GraphicsPath coordinate space.
        angle_1 = -angle_1 * (180 / Math.PI);
        angle_2 = -angle_2 * (180 / Math.PI);

        angleDiff = angle_2 - angle_1;
        // The sweep is moved by a full turn toward the other sign. For example, a sweep of -30
        // becomes 330, and 30 becomes -330.
        if (angleDiff < 0)
        {
            angleDiff += 360;
        }
        else
        {
            angleDiff -= 360;
        }

        var rr = (float)(2 * radius);

        // Draw shape
        var rect = new RectangleF((float)(c_x - radius), (float)(c_y - radius), rr, rr);
        var pCurvePath = new GraphicsPath();
        // The start angle is rounded to 0.1 degree and the sweep to whole degrees, so the drawn
        // arc can be off by up to about half a degree.
        pCurvePath.AddArc(rect, (float)(-Math.Round(angle_1, 1)), (float)(-Math.Round(angleDiff)));

        // The arc is joined to the current figure, so a line is drawn from the existing last point
        // to the arc's start.
        processor.GetCurrentScope().GetPath().AppendPath(pCurvePath, true);
        return pCurvePath;
    }

    #endregion
}


internal sealed class AttributeDictionary : IDictionary<string, DynamicValue>
{
    private XmlSettingsDictionary store = null;

    internal AttributeDictionary(Stream xmlStream)
    {
        this.store = new XmlSettingsDictionary(xmlStream);
    }

    internal AttributeDictionary(XmlSettingsDictionary _dictionary)
    {
        this.store = _dictionary;
    }

    internal AttributeDictionary()
    {
        this.store = new XmlSettingsDictionary();
    }

    /// <summary>
    /// Add a dictionary entry with the key and value. If the key exists already, no exception is thrown and nothing happens.
    /// </summary>
    /// <param name="key">The dictionary item's key.</param>
    /// <param name="value">The dictionary item's value.</param>
    public void AddIfAbsent(string key, string value)
    {
        if (this.store.GetText(key) == null)
        {
            this.store.SetAttribute(key, value);
        }
    }

    /// <summary>
    /// Add a dictionary entry with the key, value and type. If the key exists already, no exception is thrown and nothing happens.
    /// </summary>
    /// <param name="key">The dictionary item's key.</param>
    /// <param name="value">The dictionary item's value.</param>
    /// <param name="type">The dictionary item's type.</param>
    public void AddIfAbsent(string key, string value, string type)
    {
        if (this.store.GetText(key) == null)
        {
            this.store.SetAttributeWithNamespace(key, value, type);
        }
    }

    /// <summary>
    /// Gets a dictionary entry's value based on the key.
    /// </summary>
    /// <param name="key">The dictionary item's key.</param>
    /// <returns>Returns a string of the value.</returns>
    public string GetValue(string key)
    {
        var str = this.store.GetText(key);
        return str;
    }

    /// <summary>
    /// Gets a dictionary entry's attribute value based on the key.
    /// </summary>
    /// <param name="key">The dictionary item's key.</param>
    /// <returns>Returns the attribute value.</returns>
    public string GetRawValue(string key)
    {
        var type = this.store.GetAttributeValue(key);
        return type;
    }

    public void Add(string key, DynamicValue value)
    {
        // Every write through these members first ensures one fixed attribute exists; AddIfAbsent
        // leaves it alone when it is already present.
        AddIfAbsent(StringDecoder2.GetString(1580374367), StringDecoder2.GetString(1581222951));
        this.store.Add(key, value);
    }

    public void SetRawValue(string key, object value)
    {
        AddIfAbsent(StringDecoder2.GetString(1580374367), StringDecoder2.GetString(1581222951));
        this.store.AddValue(key, value);
    }

    public void Clear()
    {
        this.store.Clear();
    }

    /// <summary>
    /// Despite its name this only reports whether the key exists; nothing is removed.
    /// </summary>
    public bool TryRemoveKey(string key)
    {
        var flag = this.store.HasKeyName(key);
        return flag;
    }

    public IEnumerator<KeyValuePair<string, DynamicValue>> GetEnumerator()
    {
        var enumerator = this.store.GetEnumerator();
        return enumerator;
    }

    public bool IsEmptyValue()
    {
        var flag = this.store.HasFixedSize();
        return flag;
    }

    public bool IsReadOnly
    {
        get
        {
            var flag = this.store.IsReadOnly;
            return flag;
        }
    }

    public ICollection<string> Keys
    {
        get
        {
            var keys = this.store.Keys;
            return keys;
        }
    }

    public bool Remove(string key)
    {
        var flag = this.store.Remove(key);
        return flag;
    }

    public ICollection<DynamicValue> Values
    {
        get
        {
            var values = this.store.Values;
            return values;
        }
    }

    public DynamicValue this[string key]
    {
        get
        {
            var type = this.store[key];
            return type;
        }

        set
        {
            AddIfAbsent(StringDecoder2.GetString(1580374367), StringDecoder2.GetString(1581222951));
            this.store[key] = value;
        }
    }

    public void CopyTo(KeyValuePair<string, DynamicValue>[] array, int arrayIndex)
    {
        this.store.CopyTo(array, arrayIndex);
    }

    public int Count
    {
        get
        {
            var count = this.store.Count;
            return count;
        }
    }

    public bool IsFlagSet()
    {
        var flag = this.store.IsThreadSafe();
        return flag;
    }

    public object GetBoxedValue()
    {
        var syncRoot = this.store.GetSyncRoot();
        return syncRoot;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        var enumerator = this.store.GetEnumerator();
        return enumerator;
    }

    internal XmlSettingsDictionary GetStore()
    {
        XmlSettingsDictionary hybridDictionaries = this.store;
        return hybridDictionaries;
    }

    public XmlNamespaceManager GetNamespaceManager()
    {
        var name = this.ResolveNamespaceManager();
        return name;
    }

    private XmlNamespaceManager ResolveNamespaceManager()
    {
        var xmlNamespaceManager = this.store.GetNamespaceManager();
        return xmlNamespaceManager;
    }

    public bool ContainsKey(string key)
    {
        var flag = this.store.ContainsKey(key);
        return flag;
    }

    public bool TryGetValue(string key, out DynamicValue value)
    {
        var flag = this.store.TryGetValue(key, out value);
        return flag;
    }

    public void Add(KeyValuePair<string, DynamicValue> item)
    {
        this.store.Add(item);
    }

    public void AppendValue(string key, DynamicValue value)
    {
        DynamicValue pdfObj = this.store[key];
        if (pdfObj == null)
        {
            // A missing key throws, while a key whose value is not an array is overwritten with
            // the new value instead of being extended.
            throw new Exception(StringDecoder2.GetString(1581223866) + key + StringDecoder2.GetString(1581223517));
        }

        if (!pdfObj.HasArray())
        {
            this.store[key] = value;
            return;
        }

        DynamicValue[] objArray = pdfObj.GetArray();
        this.InsertIntoArray(objArray, key, objArray.Length, value);
    }

    public void InsertValueAt(string key, int elementIndex, DynamicValue value)
    {
        DynamicValue pdfObj = this.store[key];
        if (pdfObj == null)
        {
            throw new Exception(StringDecoder2.GetString(1581223866) + key + StringDecoder2.GetString(1581223517));
        }

        if (!pdfObj.HasArray())
        {
            this.store[key] = value;
            return;
        }

        DynamicValue[] objArray = pdfObj.GetArray();
        this.InsertIntoArray(objArray, key, elementIndex, value);
    }

    public void SetValueAt(string key, int index, DynamicValue value)
    {
        DynamicValue pdfObj = this.store[key];
        if (pdfObj == null)
        {
            throw new Exception(StringDecoder2.GetString(1581223866) + key + StringDecoder2.GetString(1581223517));
        }

        if (!pdfObj.HasArray())
        {
            this.store[key] = value;
            return;
        }

        DynamicValue[] objArray = pdfObj.GetArray();
        // Out-of-range indices are clamped to the ends, so writes replace the first or last
        // element. An empty array still makes the index -1 and throws.
        if (index < 0)
        {
            index = 0;
        }

        if (index >= objArray.Length)
        {
            index = objArray.Length - 1;
        }

        // The existing array is changed in place and then wrapped in a new value before being
        // stored back.
        objArray[index] = value;
        DynamicValue objArray1 = new DynamicValue(objArray);
        this.store[key] = objArray1;
    }

    private void InsertIntoArray(DynamicValue[] currentArray, string key, int elementIndex, DynamicValue newValue)
    {
        DynamicValue[] pdfObjArray = new DynamicValue[currentArray.Length + 1];
        // The index is clamped to the range 0 to Length, so inserting never throws for a bad
        // index. For example, inserting at 5 into 3 items appends, giving 4 items.
        if (elementIndex < 0)
        {
            elementIndex = 0;
        }

        if (elementIndex > currentArray.Length)
        {
            elementIndex = currentArray.Length;
        }

        for (var i = 0; i < elementIndex; i++)
        {
            pdfObjArray[i] = currentArray[i];
        }

        pdfObjArray[elementIndex] = newValue;
        // When inserting just before the last element, only that element needs moving; the general
        // loop below handles this case the same way.
        if (elementIndex + 1 == currentArray.Length)
        {
            pdfObjArray[elementIndex + 1] = currentArray[currentArray.Length - 1];
        }
        else
        {
            for (var i = elementIndex + 1; i < pdfObjArray.Length; i++)
            {
                pdfObjArray[i] = currentArray[i - 1];
            }
        }

        DynamicValue pdfObj = new DynamicValue(pdfObjArray);
        this.store[key] = pdfObj;
    }

    public void AppendItem(string key, string elementKey, DynamicValue newElement)
    {
        DynamicValue pdfObj = this.store[key];
        if (pdfObj == null)
        {
            throw new Exception(StringDecoder2.GetString(1581223866) + key + StringDecoder2.GetString(1581223523));
        }

        if (!pdfObj.HasMap())
        {
            throw new Exception(StringDecoder2.GetString(1581223424) + key + StringDecoder2.GetString(1581223464));
        }

        KeyValuePair<string, DynamicValue>[] pdfObjArray = pdfObj.GetPairArray();
        var keyValuePairArray = new KeyValuePair<string, DynamicValue>[pdfObjArray.Length + 1];

        Array.Copy(pdfObjArray, keyValuePairArray, pdfObjArray.Length);
        keyValuePairArray[keyValuePairArray.Length - 1] = new KeyValuePair<string, DynamicValue>(elementKey, newElement);

        this.store[key] = new DynamicValue(keyValuePairArray);
    }

    public void SetItem(string key, string elementKey, DynamicValue newElement)
    {
        DynamicValue pdfObj = this.store[key];
        if (pdfObj == null)
        {
            throw new Exception(StringDecoder2.GetString(1581223866) + key + StringDecoder2.GetString(1581223523));
        }

        if (!pdfObj.HasMap())
        {
            throw new Exception(StringDecoder2.GetString(1581223424) + key + StringDecoder2.GetString(1581223464));
        }

        KeyValuePair<string, DynamicValue>[] pdfObjArray = pdfObj.GetPairArray();
        var index = 0;
        // Only the first pair with a matching key is replaced; a missing key appends a new pair
        // through AppendItem, which reads the store again.
        foreach (var name in pdfObjArray)
        {
            if (name.Key.Equals(elementKey))
            {
                break;
            }

            index++;
        }

        if (index == pdfObjArray.Length || !pdfObjArray[index].Key.Equals(elementKey))
        {
            this.AppendItem(key, elementKey, newElement);
        }
        else
        {
            pdfObjArray[index] = new KeyValuePair<string, DynamicValue>(elementKey, newElement);
            this.store[key] = new DynamicValue(pdfObjArray);
        }
    }

    public bool Contains(KeyValuePair<string, DynamicValue> item)
    {
        var flag = this.store.Contains(item);
        return flag;
    }

    public bool Remove(KeyValuePair<string, DynamicValue> item)
    {
        var flag = this.store.Remove(item);
        return flag;
    }
}


/// <summary>
/// Width and height pair.
/// </summary>
internal sealed class Extent2 : CoordinateBase
{
    #region data member declaration
    private double width;
    private double height;
    #endregion // data member declaration
    #region constructors

    /// <summary>
    /// The x and y values are stored as width and height without validation, so negative values are
    /// kept as given.
    /// </summary>
    public Extent2(double x, double y)
    {
        this.width = x;
        this.height = y;
    }

    #endregion // constructors

    public double GetWidth()
    {
        double gi = this.width;
        return gi;
    }

    public double GetHeight()
    {
        double gi = this.height;
        return gi;
    }
}
