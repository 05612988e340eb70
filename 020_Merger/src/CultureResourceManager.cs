using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

internal sealed class CultureResourceManager : IStringResourceProvider
{
    private readonly string baseName;
    private readonly Assembly assembly;
    private readonly string resourceDirectory;
    private readonly CultureInfo culture;
    private static volatile Dictionary<string, ResourceTable> cache;
    private static readonly object cacheCreationLock = new object();
    private static readonly object cacheLock = new object();
    private readonly CultureInfo defaultCulture = CultureInfo.GetCultureInfo(ResourceStrings.GetString(-1934666068));

    public CultureResourceManager(string baseName, Assembly assembly)
    {
        this.baseName = baseName;
        this.assembly = assembly;
    }

    public CultureResourceManager(string baseName, Assembly assembly, string resourceDirectory, CultureInfo culture) : this(baseName, assembly)
    {
        this.resourceDirectory = resourceDirectory;
        this.culture = culture;
    }

    private static Dictionary<string, ResourceTable> GetCache()
    {
        if (cache == null)
        {
            lock (cacheCreationLock)
            {
                if (cache == null)
                {
                    cache = new Dictionary<string, ResourceTable>();
                }
            }
        }
        return cache;
    }

    public string GetString(string name)
    {
        string result = null;
        if (culture != null)
        {
            result = GetString(name, culture);
        }
        if (result == null)
        {
            return GetString(name, defaultCulture);
        }
        return result;
    }

    public string GetString(string name, CultureInfo cultureInfo)
    {
        ResourceTable table = GetResourceSet(cultureInfo);
        if (table == null)
        {
            return null;
        }
        return table.GetString(name);
    }

    internal ResourceTable GetResourceSet(CultureInfo cultureInfo)
    {
        ResourceTable table = null;
        string key = cultureInfo.Name;
        bool cached;
        lock (cacheLock)
        {
            cached = GetCache().ContainsKey(key);
        }
        if (cached)
        {
            lock (cacheLock)
            {
                table = GetCache()[key];
            }
        }
        else
        {
            if (resourceDirectory != null)
            {
                table = LoadFromFile(cultureInfo);
            }
            if (table == null)
            {
                table = LoadFromManifest(cultureInfo);
            }
            if (table != null)
            {
                lock (cacheLock)
                {
                    GetCache()[key] = table;
                }
            }
        }
        return table;
    }

    private string GetCultureFilePath(CultureInfo cultureInfo)
    {
        string fileName = string.Format(ResourceStrings.GetString(-1934666152), cultureInfo.Name);
        return Path.Combine(resourceDirectory, fileName);
    }

    private string GetManifestName(CultureInfo cultureInfo)
    {
        return string.Format(ResourceStrings.GetString(-1934666117), baseName, cultureInfo.Name);
    }

    private ResourceTable LoadFromFile(CultureInfo cultureInfo)
    {
        string path = GetCultureFilePath(cultureInfo);
        if (!File.Exists(path))
        {
            return null;
        }
        using (FileStream stream = new FileStream(path, FileMode.Open))
        {
            return new ResourceTable(stream);
        }
    }

    private ResourceTable LoadFromManifest(CultureInfo cultureInfo)
    {
        string name = GetManifestName(cultureInfo);
        using (Stream stream = assembly.GetManifestResourceStream(name))
        {
            if (stream == null)
            {
                return null;
            }
            return new ResourceTable(stream);
        }
    }
}
