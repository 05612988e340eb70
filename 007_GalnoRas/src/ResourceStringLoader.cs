/*
 * Looks up localized strings by key in XML string tables. A table is looked for first in a folder
 * on disk, then as a resource embedded in an assembly. FormatText(key) asks GetStrings for the
 * preferred culture and falls back to en-US. GetStrings serves each table from a process-wide
 * cache, or loads it with GetLocalizationFile or GetEmbeddedResource. The cache is created lazily,
 * and every read or write of it happens under a static lock.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

/// <summary>
///     Represents localizes string resources.
/// </summary>
class ResourceStringLoader : IStringFormatter
{
    #region Fields
    private readonly string _assemblyName;
    private readonly Assembly _assembly;
    private readonly string _localizationFolder;
    private readonly CultureInfo _preferredCulture;
    /// <summary>
    /// Static, so every loader shares one cache, keyed by assembly, resource name, folder and
    /// culture name.
    /// </summary>
    private static volatile Dictionary<string, LocalizedStrings> _cache;
    private static readonly object ObjectLock = new object();
    private static readonly object LocalizationResourceLock;
    static ResourceStringLoader()
    {
        LocalizationResourceLock = new object();
    }
    #endregion
    #region Private Fields
    private readonly CultureInfo _fallbackCulture = CultureInfo.GetCultureInfo("en-US");
    #endregion
    #region Constructors and Destructors

    /// <summary>
    /// With this constructor the folder and the preferred culture stay null. Only embedded
    /// resources are searched, and FormatText(key) goes straight to en-US.
    /// </summary>
    public ResourceStringLoader(string assemblyName, Assembly assembly)
    {
        _assemblyName = assemblyName;
        _assembly = assembly;
    }
    public ResourceStringLoader(string assemblyName, Assembly assembly, string localizationFolder, CultureInfo preferredCulture)
        : this(assemblyName, assembly)
    {
        _localizationFolder = localizationFolder;
        _preferredCulture = preferredCulture;
    }
    #endregion
    #region Interface Implementations
    /// <summary>
    ///     A specified resource from the resource collection localized in two cultures - preferred and then fallback.
    /// </summary>
    /// <param name="key">The name of the target resource</param>
    public string FormatText(string key)
    {
        string stringResource = null;
        if (_preferredCulture != null)
        {
            stringResource = FormatText(key, _preferredCulture);
        }
        // A null result for the preferred culture triggers the en-US lookup, and a null from that
        // lookup is returned to the caller.
        return stringResource ?? FormatText(key, _fallbackCulture);
    }
    /// <summary>
    ///     A specified resource from the resource collection localized by culture info
    /// </summary>
    /// <param name="key">The name of the target resource</param>
    /// <param name="culture">Locale name</param>
    public string FormatText(string key, CultureInfo culture)
    {
        // try to get the desired language from the cache
        LocalizedStrings localResources = GetStrings(culture);

        // Null means no table exists for this culture in either location.
        if (localResources == null)
        {
            return null;
        }

        string message = localResources.GetString(key);
        return message;
    }
    #endregion
    #region Methods
    /// <summary>
    /// Double-checked creation: the outer test skips the lock once the dictionary exists, and the
    /// volatile field lets other threads see the new dictionary.
    /// </summary>
    private static Dictionary<string, LocalizedStrings> GetCache()
    {
        if (_cache == null)
        {
            lock (ObjectLock)
            {
                if (_cache == null)
                {
                    _cache = new Dictionary<string, LocalizedStrings>();
                }
            }
        }
        return _cache;
    }
    internal LocalizedStrings GetStrings(CultureInfo culture)
    {
        LocalizedStrings localResources = null;
        // Every field that decides where tables are read from is part of the key, so loaders for
        // different assemblies or folders never share an entry.
        string key = $"{_assembly?.FullName}|{_assemblyName}|{_localizationFolder}|{culture.Name}";
        bool cached;

        lock (LocalizationResourceLock)
        {
            cached = GetCache().ContainsKey(key);
        }

        // The check and the read run in separate lock sections, so two threads can both load the
        // same missing table. The indexer write below lets the later load replace the earlier one
        // without error.
        if (cached)
        {
            lock (LocalizationResourceLock)
            {
                localResources = GetCache()[key];
            }
        }
        else
        {
            if (_localizationFolder != null)
            {
                localResources = GetLocalizationFile(culture);
            }

            if (localResources == null)
            {
                localResources = GetEmbeddedResource(culture);
            }

            // Failed loads are not cached, so a missing table is searched for again on every call.
            if (localResources != null)
            {
                lock (LocalizationResourceLock)
                {
                    GetCache()[key] = localResources;
                }
            }
        }

        return localResources;
    }
    // local file
    protected string GetFilePath(CultureInfo culture)
    {
        // For culture fr-FR this gives LocalizedStrings-fr-FR.xml inside the localization folder.
        // The embedded name below uses the assembly name as a prefix instead.
        string fileName = $"LocalizedStrings-{culture.Name}.xml";
        return Path.Combine(_localizationFolder, fileName);
    }
    // embedded file
    protected string GetResourceName(CultureInfo culture)
    {
        return $"{_assemblyName}.LocalizedStrings-{culture.Name}.xml";
    }
    private LocalizedStrings GetLocalizationFile(CultureInfo culture)
    {
        string fileName = GetFilePath(culture);

        if (!File.Exists(fileName))
        {
            return null;
        }
        // The file is opened read-only, other readers are still allowed, and it is closed once the
        // LocalizedStrings constructor returns.
        using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            return new LocalizedStrings(file);
        }
    }
    private LocalizedStrings GetEmbeddedResource(CultureInfo culture)
    {
        string resourceName = GetResourceName(culture);

        using (Stream stream = _assembly.GetManifestResourceStream(resourceName))
        {
            if (stream == null)
            {
                return null;
            }
            return new LocalizedStrings(stream);
        }
    }
    #endregion
}
