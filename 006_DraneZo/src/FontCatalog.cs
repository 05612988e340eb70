/*
 * Keeps one process-wide catalog that maps normalized font names to font entries and answers
 * lookups against it. Standard Type1 fonts go into a separate built-in table that keeps the first
 * entry per name. Fonts from the configured sources, or from a direct folder scan, plus two
 * embedded TrueType fonts go into name and full-name tables where the last entry wins. Loading
 * happens once, under a lock, on the first GetInstance call. A change to the source collection
 * clears everything, so the next GetInstance reloads. Lookups that miss before the sources are
 * loaded trigger the source load themselves and then retry.
 */
using System;
using System.IO;
using DraneZo.Text;

internal sealed class FontCatalog
{
    /// <summary>
    /// Created by the static constructor; reach it through GetInstance so the tables are filled
    /// before use.
    /// </summary>
    private static readonly FontCatalog instance;

    private FontSubstitutionCollection substitutions;

    private FontSourceCollection fontSources;

    /// <summary>
    /// Set only by LoadFontSources and cleared by Reset; while it is false, a failed lookup in
    /// ResolveFont or LookupFont loads the sources and retries.
    /// </summary>
    private bool fontSourcesLoaded;

    private static bool systemFontsDisabled;

    /// <summary>
    /// Keyed by the normalized prefix of each font; AddFont overwrites, so among fonts sharing a
    /// key the last one loaded is kept.
    /// </summary>
    private readonly DefaultValueDictionary<string, INamespaceInfo> fontsByName;

    private readonly DefaultValueDictionary<string, INamespaceInfo> fontsByFullName;

    /// <summary>
    /// Unlike the other two tables, an existing key is never replaced here.
    /// </summary>
    private readonly DefaultValueDictionary<string, INamespaceInfo> builtInFonts;

    /// <summary>
    /// Volatile so the unlocked check in EnsureLoaded sees the value written inside the lock in
    /// Load.
    /// </summary>
    private volatile bool isLoaded;

    private object syncRoot;

    private string customFontFolder;

    private bool substitutionEnabled;

    static FontCatalog()
    {
        instance = new FontCatalog();
        systemFontsDisabled = false;
    }

    private FontCatalog()
    {
        fontsByName = new DefaultValueDictionary<string, INamespaceInfo>();
        fontsByFullName = new DefaultValueDictionary<string, INamespaceInfo>();
        builtInFonts = new DefaultValueDictionary<string, INamespaceInfo>();
        syncRoot = new object();
        substitutions = new FontSubstitutionCollection();
        fontSources = new FontSourceCollection();
        // The system source is added first, so LoadFontSources reads it before any folder source.
        fontSources.Add(new SystemFontSource());
        try
        {
            // The per-user folder is added only if it exists; a missing folder adds nothing.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                          Path.DirectorySeparatorChar + StringDecoder2.GetString(1581146942) + Path.DirectorySeparatorChar +
                          StringDecoder2.GetString(1581147086) + Path.DirectorySeparatorChar + StringDecoder2.GetString(1580464254);
            if (Directory.Exists(path))
            {
                fontSources.Add(new FolderFontSource(path));
            }

            // On non-Windows platforms each existing platform font folder becomes its own folder
            // source.
            if (CommonHelpers.IsNotWindows())
            {
                foreach (string folder in CommonHelpers.GetFontFolders())
                {
                    if (Directory.Exists(folder))
                    {
                        fontSources.Add(new FolderFontSource(folder));
                    }
                }
            }
        }
        catch (ArgumentException)
        {
        }
        catch (PlatformNotSupportedException)
        {
        }

        // Attached after the constructor's own additions, so those additions cannot trigger a
        // Reset.
        fontSources.AddChangeHandler(OnFontSourcesChanged);
    }

    public static FontCatalog GetInstance()
    {
        // Loads on first use, and again after any Reset caused by a source change.
        instance.EnsureLoaded();
        return instance;
    }

    public static void SetSystemFontsEnabled(bool value)
    {
        systemFontsDisabled = !value;
    }

    public FontSubstitutionCollection GetSubstitutions()
    {
        return substitutions;
    }

    public FontSourceCollection GetFontSources()
    {
        return fontSources;
    }

    internal string GetCustomFontFolder()
    {
        return customFontFolder;
    }

    internal void SetCustomFontFolder(string value)
    {
        customFontFolder = value;
    }

    public bool IsSubstitutionEnabled()
    {
        return substitutionEnabled;
    }

    public void SetSubstitutionEnabled(bool value)
    {
        substitutionEnabled = value;
    }

    public FontFile2 FindFont(string strippedFontName)
    {
        return FindFont(strippedFontName, false);
    }

    public FontFile2 FindFont(string strippedFontName, bool isBuiltIn)
    {
        return FindFont(strippedFontName, isBuiltIn, false);
    }

    public FontFile2 FindFont(string strippedFontName, bool isBuiltIn, bool ignoreCase)
    {
        return FindFont(strippedFontName, isBuiltIn, ignoreCase, out string _);
    }

    /// <summary>
    /// Built-in fonts are tried before anything else; only when isBuiltIn is false does the search
    /// go on to registered fonts. On that path the ignoreCase flag is passed as ResolveFont's
    /// second argument, where it becomes the case-insensitive switch of FindInTable.
    /// detectedFontName is set only by that path.
    /// </summary>
    internal FontFile2 FindFont(string strippedFontName, bool isBuiltIn, bool ignoreCase, out string detectedFontName)
    {
        detectedFontName = null;
        string str = KeywordTable2.NormalizeName(strippedFontName);
        FontFile2 font = FindInTable(builtInFonts, str, ignoreCase);
        if (font != null)
        {
            return font;
        }

        // A second built-in attempt is made with one substring of the name replaced by another, so
        // a variant spelling can still reach a built-in entry.
        if (font == null && str.Contains(StringDecoder2.GetString(1580665426)))
        {
            string str2 = str.Replace(StringDecoder2.GetString(1580665426), StringDecoder2.GetString(1580467904));
            font = FindInTable(builtInFonts, str2, ignoreCase);
            if (font != null)
            {
                return font;
            }
        }

        if (!isBuiltIn)
        {
            return ResolveFont(str, ignoreCase, out detectedFontName);
        }

        return null;
    }

    internal FontFile2 ResolveFont(string strippedFontName, bool isBuiltIn)
    {
        return ResolveFont(strippedFontName, isBuiltIn, out _);
    }

    /// <summary>
    /// Tries the normalized name, then the same name with suffixes stripped. If both miss and the
    /// sources are not yet loaded, it loads them and repeats both attempts. detectedFontName stays
    /// null when the first attempt hits; otherwise it holds the stripped name even when no font is
    /// found.
    /// </summary>
    internal FontFile2 ResolveFont(string strippedFontName, bool isBuiltIn, out string detectedFontName)
    {
        detectedFontName = null;
        string text = KeywordTable2.NormalizeName(strippedFontName);
        // isBuiltIn is forwarded to FindInTable as its ignoreCase flag.
        FontFile2 result = FindRegisteredFont(text, isBuiltIn);
        if (result != null)
        {
            return result;
        }

        detectedFontName = StripFontNameSuffixes(text);
        result = FindRegisteredFont(detectedFontName, isBuiltIn);
        // The sources are loaded at most once until the next Reset, so repeated misses do not
        // rescan them.
        if (result == null && !fontSourcesLoaded)
        {
            LoadFontSources();
            result = FindRegisteredFont(text, isBuiltIn);
            if (result == null)
            {
                result = FindRegisteredFont(detectedFontName, isBuiltIn);
            }
        }

        return result;
    }

    /// <summary>
    /// Same fallback order as ResolveFont, but the stripped name is not returned. text2 is always
    /// set whenever the retry block is reached, because that block runs only after the first lookup
    /// has missed.
    /// </summary>
    public FontFile2 LookupFont(string strippedFontName, bool isBuiltIn)
    {
        string text = KeywordTable2.NormalizeName(strippedFontName);
        string text2 = null;
        FontFile2 result = FindRegisteredFont(text, isBuiltIn);
        if (result == null)
        {
            text2 = StripFontNameSuffixes(text);
            result = FindRegisteredFont(text2, isBuiltIn);
        }

        if (result == null && !fontSourcesLoaded)
        {
            LoadFontSources();
            result = FindRegisteredFont(text, isBuiltIn);
            if (result == null)
            {
                result = FindRegisteredFont(text2, isBuiltIn);
            }
        }

        return result;
    }

    private void AddFont(FontFile2 afm)
    {
        // For format 0, the stream of the first table is wrapped in a ThreadStreamWrapper. A
        // SizedEntry keeps its start, category and offset; any other entry is replaced by a
        // ResourceKey5 around the wrapped stream.
        if (afm.GetFormat() == 0)
        {
            if (afm.GetTables()[0] is SizedEntry val)
            {
                afm.GetTables()[0] = new SizedEntry((int)val.GetStart(), val.GetCategory(),
                    new ThreadStreamWrapper(afm.GetTables()[0].GetSource()), val.GetOffset());
            }
            else
            {
                afm.GetTables()[0] = new ResourceKey5(new ThreadStreamWrapper(afm.GetTables()[0].GetSource()));
            }
        }

        DelegatingWrapper wrapper = new DelegatingWrapper(afm);
        AddFont(wrapper);
    }

    /// <summary>
    /// Indexes one font under its normalized prefix and its normalized full name, skipping
    /// whichever is null or empty. The same font can appear in both tables.
    /// </summary>
    private void AddFont(INamespaceInfo font)
    {
        if (!string.IsNullOrEmpty(font.GetPrefix()))
        {
            string key = KeywordTable2.NormalizeName(font.GetPrefix());
            fontsByName[key] = font;
        }

        if (!string.IsNullOrEmpty(font.GetFullName()))
        {
            string key2 = KeywordTable2.NormalizeName(font.GetFullName());
            fontsByFullName[key2] = font;
        }
    }

    private void AddBuiltInFont(INamespaceInfo font)
    {
        if (!string.IsNullOrEmpty(font.GetPrefix()))
        {
            string key = KeywordTable2.NormalizeName(font.GetPrefix());
            // A duplicate key is ignored, which keeps the first standard font registered under
            // that name.
            if (!builtInFonts.ContainsKey(key))
            {
                builtInFonts.Add(key, font);
            }
        }
    }

    private void EnsureLoaded()
    {
        // This check is not locked, for speed; Load repeats it under the lock so that only one
        // thread registers the fonts.
        if (!isLoaded)
        {
            Load();
        }
    }

    private void OnFontSourcesChanged(object sender, EventArgs e)
    {
        Reset();
    }

    /// <summary>
    /// Runs one of two paths: the standard fonts plus a direct scan of the font folders when
    /// systemFontsDisabled is set, otherwise the standard fonts plus the configured sources.
    /// isLoaded is set last, so a failure partway leaves it false and the next GetInstance tries
    /// again.
    /// </summary>
    private void Load()
    {
        lock (syncRoot)
        {
            if (!isLoaded)
            {
                RegisterStandardFonts();
                if (systemFontsDisabled)
                {
                    LoadSystemFontFiles();
                }
                else
                {
                    LoadFontSources();
                }

                isLoaded = true;
            }
        }
    }

    /// <summary>
    /// Clears all three tables but does not reload them. The built-in table stays empty until
    /// GetInstance runs Load again, while a lookup through an existing reference can still load the
    /// sources on its own.
    /// </summary>
    internal void Reset()
    {
        lock (syncRoot)
        {
            builtInFonts.Clear();
            fontsByName.Clear();
            fontsByFullName.Clear();
            isLoaded = false;
            fontSourcesLoaded = false;
        }
    }

    /// <summary>
    /// Registers fifteen Type1 fonts. Each resource path is built by formatting the shared pattern
    /// with the base text, the font's name and the extension.
    /// </summary>
    private void RegisterStandardFonts()
    {
        string text = StringDecoder2.GetString(1581147100);
        string format = StringDecoder2.GetString(1581147122);
        string extension = StringDecoder2.GetString(1580473591);
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580498014), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580498014), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580228825), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580228825), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580665244), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580665244), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580665327), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580665327), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580463081), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580463081), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580228842), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580228842), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580665148), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580665148), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580665203), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580665203), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580666589), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580666589), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580224417), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580666589), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580666542), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580666542), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580665181), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580665181), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580666615), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580666615), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580719029), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580719029), extension)));
        AddBuiltInFont(new EmbeddedFontSource(StringDecoder2.GetString(1580665056), FontFormat.Type1, extension,
            string.Format(format, text, StringDecoder2.GetString(1580665056), extension)));
    }

    /// <summary>
    /// Called by LoadFontSources after every source has been read, so these two TrueType entries
    /// overwrite any loaded font with the same key.
    /// </summary>
    private void RegisterEmbeddedFonts()
    {
        string text = StringDecoder2.GetString(1581147100);
        AddFont(new EmbeddedFontSource(StringDecoder2.GetString(1581147036), FontFormat.TrueType, StringDecoder2.GetString(1580698067),
            string.Format(StringDecoder2.GetString(1581147049), text)));
        AddFont(new EmbeddedFontSource(StringDecoder2.GetString(1581168584), FontFormat.TrueType, StringDecoder2.GetString(1580698067),
            string.Format(StringDecoder2.GetString(1581147058), text)));
    }

    private void LoadFontSources()
    {
        // Only the name table is cleared; full-name entries from an earlier load stay and are
        // overwritten key by key.
        if (fontsByName.Count != 0)
        {
            fontsByName.Clear();
        }

        foreach (FontSource item in GetFontSources())
        {
            LoadFontSource(item);
        }

        RegisterEmbeddedFonts();
        fontSourcesLoaded = true;
    }

    /// <summary>
    /// Scans each font folder for files with either of two extensions. An exception in one folder
    /// is swallowed and the scan moves on to the next folder. This path does not set
    /// fontSourcesLoaded, so a later miss in ResolveFont still loads the configured sources and
    /// clears the name table.
    /// </summary>
    private void LoadSystemFontFiles()
    {
        string[] extensions = new string[2] { StringDecoder2.GetString(1581146707), StringDecoder2.GetString(1581146726) };
        foreach (string arg in CommonHelpers.GetFontFolders())
        {
            string path = arg;
            try
            {
                foreach (FontFile2 item in new ProjectCollector(path, extensions).GetParts())
                {
                    AddFont(item);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    private void LoadFontSource(FontSource fontSource)
    {
        foreach (FontFile2 item in fontSource.GetFontFiles())
        {
            AddFont(item);
        }
    }

    /// <summary>
    /// Returns the live table, not a copy; callers see later loads and resets.
    /// </summary>
    internal DefaultValueDictionary<string, INamespaceInfo> GetFontsByName()
    {
        return fontsByName;
    }

    /// <summary>
    /// An exact key hit is tried first. Only with ignoreCase does it fall back to a linear scan,
    /// where the length check is a cheap filter before the case-insensitive compare. For example,
    /// "arial" and a key "Arial" both have length 5 and compare equal, so that key's font is
    /// returned. When several keys match, the first in enumeration order is returned.
    /// </summary>
    private FontFile2 FindInTable(DefaultValueDictionary<string, INamespaceInfo> hashtable, string fontName, bool ignoreCase)
    {
        INamespaceInfo entry = hashtable[fontName];
        if (entry != null)
        {
            return entry.GetDeclaration();
        }

        if (!ignoreCase)
        {
            return null;
        }

        int length = fontName.Length;
        foreach (string key in hashtable.Keys)
        {
            if (key.Length == length && string.Compare(key, fontName, ignoreCase: true) == 0)
            {
                return hashtable[key].GetDeclaration();
            }
        }

        return null;
    }

    /// <summary>
    /// The name table is searched before the full-name table, so a prefix match wins over a
    /// full-name match.
    /// </summary>
    private FontFile2 FindRegisteredFont(string fontName, bool isBuiltIn)
    {
        FontFile2 font = FindInTable(fontsByName, fontName, isBuiltIn);
        if (font == null)
        {
            font = FindInTable(fontsByFullName, fontName, isBuiltIn);
        }

        return font;
    }

    private FontFile2 CreateSubstitute(string fontName, FontFile2 fallbackAfm, string substitutedFontName)
    {
        // Searches the built-in fonts first, then the registered fonts. If a substitute is found,
        // the result is a new entry named fontName that reuses the substitute's format and tables;
        // otherwise fallbackAfm is returned unchanged.
        FontFile2 substitute = FindFont(substitutedFontName);
        FontFile2 result;
        if (substitute != null)
        {
            result = new FontFile2(fontName, fontName, substitute.GetFormat(), substitute.GetTables());
        }
        else
        {
            result = fallbackAfm;
        }

        return result;
    }

    private static string NormalizeFontName(string fontName)
    {
        return StripFontNameSuffixes(fontName);
    }

    /// <summary>
    /// Removes every occurrence of three fixed substrings, not only a trailing one, and then trims
    /// whitespace. A null name throws on the first Replace.
    /// </summary>
    internal static string StripFontNameSuffixes(string fontName)
    {
        return fontName.Replace(StringDecoder2.GetString(1580570268), string.Empty)
            .Replace(StringDecoder2.GetString(1580665426), string.Empty)
            .Replace(StringDecoder2.GetString(1580467904), string.Empty)
            .Trim();
    }
}
