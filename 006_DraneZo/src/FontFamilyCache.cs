/*
 * Resolves font requests against a table of setting entries that ProcessItem fills, and caches one
 * FontVariants set per requested name. CreateFont first tries the exact name. If that fails, it
 * maps six fixed names to fixed substitutes, or, when substitutions are allowed, asks
 * System.Drawing for the family and caches the answer. GetFont builds each name's variant set at
 * most once under a lock, through CreateVariants, which scans the entry table. Lookups can only
 * succeed after ProcessItem has loaded entries.
 */
using System.Drawing;

internal sealed class FontFamilyCache : GlyphProviderBase
{
    /// <summary>
    /// Maps a requested name to the family name System.Drawing resolved for it. A null is stored
    /// when resolution failed, so later calls skip the FontFamily attempt for that name.
    /// </summary>
    private System.Collections.Concurrent.ConcurrentDictionary<string, string> substitutions;
    private readonly object syncObject;
    /// <summary>
    /// Entries keyed by each layout's GetValue(), merged in by ProcessItem.
    /// </summary>
    private readonly NameTable9<SettingEntry> fontEntries;
    private readonly System.Collections.Generic.IDictionary<string, FontVariants> variantsByName;
    public override ItemSettings CreateFont(string convertFrom, FontStyle style, bool allowSubstitutions)
    {
        var result = this.GetFont(convertFrom, style);
        string substitutionName = null;

        if (result == null)
        {
            if (convertFrom == StringDecoder2.GetString(1580463081))
            {
                substitutionName = StringDecoder2.GetString(1580728209);
            }
            else if (convertFrom == StringDecoder2.GetString(1580463097))
            {
                substitutionName = StringDecoder2.GetString(1580462996);
            }
            else if (convertFrom == StringDecoder2.GetString(1580649147))
            {
                substitutionName = StringDecoder2.GetString(1580463013);
            }
            else if (convertFrom == StringDecoder2.GetString(1580462989))
            {
                substitutionName = StringDecoder2.GetString(1580463032);
            }
            else if (convertFrom == StringDecoder2.GetString(1580462976))
            {
                substitutionName = StringDecoder2.GetString(1580462664);
            }
            else if (convertFrom == StringDecoder2.GetString(1579559237))
            {
                substitutionName = StringDecoder2.GetString(1579559248);
            }
            else
            {
                if (allowSubstitutions)
                {
                    // A cached null falls through to the HasLength check below, so a name that
                    // failed to resolve once is not retried.
                    if (this.substitutions.ContainsKey(convertFrom))
                    {
                        substitutionName = this.substitutions[convertFrom];
                    }
                    else
                    {
                        // The bool result is ignored; on failure substitutionName is null, and
                        // that null is what gets cached.
                        TryResolveFamily(convertFrom, out substitutionName);
                        this.substitutions.TryAdd(convertFrom, substitutionName);
                    }
                }
            }

            // A second lookup happens only for a non-empty substitute; otherwise the null from the
            // first lookup is returned.
            if (UtilityHelpers.HasLength(substitutionName))
            {
                result = this.GetFont(substitutionName, style);
            }
        }

        return result;
    }
    public override ItemSettings CreateFont(FontStyle defaultFontStyle)
    {
        return this.GetFont(StringDecoder2.GetString(1580727311), defaultFontStyle);
    }
    /// <summary>
    /// Returns the first entry, in table enumeration order, that yields a Regular-style font; null
    /// when the table is empty or no entry resolves.
    /// </summary>
    public override ItemSettings CreateDefaultFont()
    {
        foreach (var font in this.fontEntries.Values)
        {
            var convertedFont = this.GetFont(font.GetKey(), FontStyle.Regular);

            if (convertedFont != null)
            {
                return convertedFont;
            }
        }

        return null;
    }
    public System.Collections.Generic.IList<string> GetFontNames()
    {
        // Null when the entry table itself is null.
        return this.fontEntries?.Keys;
    }
    public void ClearFonts()
    {
        if (this.fontEntries == null)
        {
            return;
        }

        this.fontEntries.Clear();
    }
    /// <summary>
    /// Merges the layouts read from the step into the entry table. Any exception is swallowed, so
    /// entries added before a failure stay in place.
    /// </summary>
    protected override void ProcessItem(StreamSourceBase step)
    {
        try
        {
            var layouts = this.GetLayouts(step);

            if (layouts == null)
            {
                return;
            }

            foreach (var font in layouts)
            {
                SettingEntry existingFont = null;

                this.fontEntries.TryGetValue(font.GetValue(), out existingFont);

                // Replaces a stored entry when there is none, when the new one is active, or when
                // its key differs. An inactive entry with the same key leaves the stored one
                // untouched.
                if (existingFont == null || font.IsActive() || font.GetKey() != existingFont.GetKey())
                {
                    this.fontEntries[font.GetValue()] = font;
                }
            }
        }
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// The FontFamily constructor throws for a name it cannot find, which maps to false with a null
    /// result. On success the family's own Name is returned and the family is disposed.
    /// </summary>
    protected static bool TryResolveFamily(string requested, out string result)
    {
        try
        {
            using (var font = new System.Drawing.FontFamily(requested))
            {
                result = font.Name;
            }

            return true;
        }
        catch (System.Exception)
        {
            result = null;

            return false;
        }
    }
    [SkipPort(false)]
    protected ItemSettings GetFont(string convertFrom, FontStyle style)
    {
        FontVariants result = null;

        this.Fonts.TryGetValue(convertFrom, out result);

        if (result == null)
        {
            lock (this.SyncRoot())
            {
                this.Fonts.TryGetValue(convertFrom, out result);

                if (result == null)
                {
                    try
                    {
                        result = this.CreateVariants(convertFrom);
                        this.Fonts[convertFrom] = result;
                    }
                    catch (System.Exception)
                    {
                        // A failed build is not cached, so the next call for the same name tries
                        // again.
                        return null;
                    }
                }
            }
        }

        return result.FindVariant(style, false);
    }
    /// <summary>
    /// Length of the shared case-insensitive prefix, e.g. "Arial" and "ARIAL Black" give 5. Null or
    /// empty input gives 0, and the same reference gives its full length.
    /// </summary>
    private static int CommonPrefixLength(string source, string target)
    {
        if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(target))
        {
            return 0;
        }

        if (ReferenceEquals(source, target))
        {
            return source.Length;
        }

        var count = 0;

        for (; count < System.Math.Min(source.Length, target.Length); count++)
        {
            if (char.ToLowerInvariant(source[count]) != char.ToLowerInvariant(target[count]))
            {
                break;
            }
        }

        return count;
    }
    private FontVariants CreateVariants(string name)
    {
        var result = new FontVariants(name);

        foreach (var font in this.fontEntries.Values)
        {
            // Skips entries whose key shares two or fewer leading characters with the name, e.g.
            // "Arial" against "Aptos" gives 1.
            if (CommonPrefixLength(name, font.GetKey()) <= 2)
            {
                continue;
            }

            new TrueTypeFontReader();

            // Loads the entry through the GetFont overload that takes owner and value, and keeps
            // the result only when it is tagged with the requested name.
            var convert = this.GetFont(font.GetOwner(), font.GetValue());

            if (convert.HasTag(name))
            {
                result.AddVariant(convert);
            }
        }

        return result;
    }
}
