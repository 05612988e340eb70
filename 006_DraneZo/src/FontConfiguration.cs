/*
 * Resolves fonts by family name and style from a set of search folders and from registered
 * in-memory font entries. SetFontPaths stores the folders and drops the cached collection and
 * default font, and GetFontCollection rebuilds the collection on next use from every file in the
 * folders plus the entries. FindFont tries that collection for an exact match, then a registered
 * FontProviderRegistry instance, then the collection with fallback allowed. One lock object guards
 * the folders, the recursion flag, the cached collection and additions to the entry list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal class FontConfiguration : FontResolverBase2
{
    private readonly IStringListProvider searchPathProvider;
    private string defaultFamily;
    private bool fallbackEnabled;
    private string[] fontPaths;
    private bool recursive;
    private ItemSettings defaultFont;
    private IFontFactory fontCollection;
    [SkipPort(false)]
    public FontConfiguration()
        : this((IStringListProvider)new SearchPathProvider())
    {
        // Fallback starts enabled only through this constructor; the provider-taking constructor
        // leaves it false.
        SetFallbackEnabled(true);
    }
    /// <summary>
    /// Field initializers run before the constructor body, so this list already exists when the
    /// constructor's Reload clears it.
    /// </summary>
    private readonly List<EmbeddedBlob> fontEntries = new List<EmbeddedBlob>();
    private readonly object activeThreadLock = new object();
    public FontConfiguration(IStringListProvider searchPathProvider)
    {
        this.searchPathProvider = searchPathProvider;
        // Any exception from Reload is swallowed so construction still succeeds, leaving whatever
        // state Reload had reached.
        try
        {
            Reload();
        }
        catch (Exception)
        {
        }
    }
    public FontConfiguration(FontConfiguration configuration) : this()
    {
        // Starts from a fresh default instance, then takes a copy of the source's folders, with
        // recursion always on, and its default family; entries and the fallback flag are not
        // copied.
        SetFontPaths(configuration.CloneFontPaths(), true);
        this.defaultFamily = configuration.defaultFamily;
    }
    private static readonly FontConfiguration instance = new FontConfiguration();
    public string GetDefaultFamily()
    {
        return defaultFamily;
    }
    public void SetDefaultFamily(string value)
    {
        defaultFamily = value;
    }
    [SkipPort(false)]
    public string[] GetFontPaths()
    {
        // Returns the provider's current paths, not the folders stored through SetFontPaths or
        // AddFontPath.
        return searchPathProvider.GetSearchPaths();
    }
    public void AddFontPath(string value)
    {
        // Array.Resize allocates a new array, so the previously stored array is left unchanged,
        // and the current recursion flag is kept. Example: ["a"] plus "b" stores ["a", "b"].
        string[] paths = fontPaths ?? new string[0];
        Array.Resize(ref paths, paths.Length + 1);
        paths[paths.Length - 1] = value;
        SetFontPaths(paths, recursive);
    }
    public void SetFontPaths(string[] value, bool value1)
    {
        if (value == null) throw new ArgumentNullException(StringDecoder2.GetString(1579560581));
        lock (activeThreadLock)
        {
            // The caller's array is stored as given; clearing the collection and default font
            // makes GetFontCollection and GetDefaultFont rebuild from the new folders.
            fontPaths = value;
            recursive = value1;
            fontCollection = null;
            defaultFont = null;
        }
    }
    public string[] CloneFontPaths()
    {
        return (string[])fontPaths.Clone();
    }
    public void Reload()
    {
        SetFontPaths(searchPathProvider.GetSearchPaths(), true);
        fontEntries.Clear();
        defaultFamily = searchPathProvider.GetDisplayName();
    }
    public override ItemSettings FindFont(string name, FontStyle style)
    {
        // The exact lookup runs without fallback first, so a registry provider is asked before any
        // substitute font is chosen.
        ItemSettings fr = GetFontCollection().CreateFont(name, style, false);
        if (fr != null)
        {
            return fr;
        }
        if (!FontProviderRegistry.HasNoInstance())
        {
            ItemSettings frem = FontProviderRegistry.GetInstance().FindFont(name, style);
            if (frem != null)
            {
                return frem;
            }
        }
        return GetFontCollection().CreateFont(name, style, IsFallbackEnabled());
    }
    public void AddFontEntry(string path, string name)
    {
        lock (activeThreadLock)
        {
            // Paths compare case-insensitively through ToLower, so a second entry for the same
            // path in any letter case is ignored.
            if (FindFontEntry(path) != null)
            {
                return;
            }
            EmbeddedBlob fs = new EmbeddedBlob();
            fs.SetContent(name);
            fs.SetDescription(path.ToLower());
            EmbeddedBlob fontEntry = fs;
            fontEntries.Add(fontEntry);
        }
    }
    public EmbeddedBlob FindFontEntry(string path)
    {
        path = path.ToLower();
        foreach (EmbeddedBlob fs in fontEntries)
        {
            if (!(fs.GetDescription() == path))
            {
                continue;
            }

            return fs;
        }
        return null;
    }
    internal override ItemSettings FindDefaultFont(FontStyle style)
    {
        return GetFontCollection().CreateFont(defaultFamily, style, IsFallbackEnabled());
    }
    internal override ItemSettings GetDefaultFont()
    {
        ItemSettings fr = GetFontCollection().CreateDefaultFont();
        if (fr == null)
        {
            if (defaultFont == null)
            {
                // Switches to the provider's folders with recursion, which also clears the cached
                // collection, looks up the default family and then the system default family, and
                // finally restores the previous folders.
                string[] tmpFolders = fontPaths;
                bool tmpRecursive = recursive;
                SetFontPaths(searchPathProvider.GetSearchPaths(), true);

                defaultFont = FindDefaultFont(FontStyle.Regular);
                if (defaultFont == null)
                {
                    defaultFont = GetFontCollection().CreateFont(SystemFonts.DefaultFont.FontFamily.Name, FontStyle.Regular, IsFallbackEnabled());
                }
                // Restoring the folders through SetFontPaths sets defaultFont to null again, so
                // the found font is held here and written back after the restore.
                ItemSettings tmpDefaultFont = defaultFont;
                SetFontPaths(tmpFolders, tmpRecursive);
                fr = defaultFont = tmpDefaultFont;
            }
            else
            {
                fr = defaultFont;
            }
        }
        return fr;
    }
    protected IFontFactory GetFontCollection()
    {
        if (fontCollection == null)
        {
            // Double-checked: the unlocked test skips the lock once the collection exists, and the
            // second test stops two threads from both building it.
            lock (activeThreadLock)
            {
                if (fontCollection == null)
                {
                    fontCollection = CreateFontCollection();
                }
            }
        }
        return fontCollection;
    }
    [SkipPort(false)]
    private IFontFactory CreateFontCollection()
    {
        string[] fonts;
        bool isRecursive;
        lock (activeThreadLock)
        {
            // Folders and flag are snapshotted under the lock, so the scan below works from one
            // consistent pair.
            fonts = CloneFontPaths();
            isRecursive = recursive;
        }
        // Keyed by full file path, so a file reached through overlapping folders is listed once.
        Dictionary<string, string> list = new Dictionary<string, string>();
        foreach (string folder in fonts)
        {
            if (!UtilityHelpers.HasLength(folder))
            {
                continue;
            }
            FillFontList(folder, isRecursive, list);
            // Environment2.SetWindowsFolder is applied only when DetectPlatform returns 0 and the
            // scanned folder is one of the provider's own paths.
            if (Environment2.DetectPlatform() != 0)
            {
                continue;
            }
            foreach (string searchPath in searchPathProvider.GetSearchPaths())
            {
                if (searchPath == folder)
                {
                    Environment2.SetWindowsFolder(list);
                    break;
                }
            }
        }
        List<StreamSourceBase> systemFontList = new List<StreamSourceBase>();
        foreach (EmbeddedBlob fs in fontEntries)
        {
            systemFontList.Add(fs);
        }
        foreach (string s in list.Keys)
        {
            systemFontList.Add(new FileStreamSource2(s));
        }
        return CreateFontCollection(systemFontList.ToArray());
    }
    protected virtual IFontFactory CreateFontCollection(StreamSourceBase[] fontSources)
    {
        FontFamilyCache fre = new FontFamilyCache(fontSources);
        return fre;
    }
    [SkipPort(false)]
    private static void FillFontList(string folder, bool isRecursive, Dictionary<string, string> list)
    {
        // Every file is taken regardless of extension. A folder that cannot be listed contributes
        // nothing; each subdirectory has its own try, so one failing subfolder does not stop its
        // siblings.
        try
        {
            string[] fileNames = Directory.GetFiles(folder);
            for (int i = 0; i < fileNames.Length; i++)
            {
                string fileName = fileNames[i];
                list[fileName] = fileName;
            }
            if (isRecursive)
            {
                fileNames = Directory.GetDirectories(folder);
                for (int i = 0; i < fileNames.Length; i++)
                {
                    FillFontList(fileNames[i], true, list);
                }
            }
        }
        catch (Exception)
        {
        }
    }
    public static FontConfiguration GetInstance()
    {
        return instance;
    }
    public List<EmbeddedBlob> GetFontEntries()
    {
        return fontEntries;
    }
    public bool IsFallbackEnabled()
    {
        return fallbackEnabled;
    }
    public void SetFallbackEnabled(bool value)
    {
        fallbackEnabled = value;
    }
}
