using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

/// <summary>
/// An ILocalizer that pulls resources from embedded resources and optionally, if found, external resource files. Callers should 
/// attempt localization for a resource first if <see cref="Localize(string)"/> returns null.
/// </summary>
internal sealed class CultureResourceLoader : ILocalizer
{
    private readonly string baseName;
    private readonly Assembly assembly;
    private readonly string containerFolder;
    private readonly CultureInfo rootCulture;

    private static volatile Dictionary<string, StringResourceTable> resourceGroups;
    private static readonly object groupTableLock = new object();
    private static readonly object cultureLookupLock = new object();
    private readonly CultureInfo englishCulture = CultureInfo.GetCultureInfo("en");

    public CultureResourceLoader(string baseName, Assembly assembly)
    {
        this.baseName = baseName;
        this.assembly = assembly;
    }

    public CultureResourceLoader(
        string baseName, 
        Assembly assembly,
        string containerFolder,
        CultureInfo rootCulture) : this(baseName, assembly)
    {
        this.containerFolder = containerFolder;
        this.rootCulture = rootCulture;
    }

    private static Dictionary<string, StringResourceTable> GetGroupTable()
    {
        if (resourceGroups == null)
        {
            lock (groupTableLock)
            {
                if (resourceGroups == null)
                {
                    resourceGroups = new Dictionary<string, StringResourceTable>();
                }
            }
        }
        return resourceGroups;
    }

    public string Localize(string name)
    {
        string resourceValue = null;
        if (rootCulture != null)
        {
            resourceValue = LocalizeFor(name, rootCulture);
        }
        //if no satellite assemblies are provided, look to the master assembly for the neutral resource
        if (resourceValue == null)
        {
            return LocalizeFor(name, englishCulture);
        }
        return resourceValue;
    }

    public string LocalizeFor(string name, CultureInfo cultureInfo)
    {
        StringResourceTable resourceStringSet = GetResourceSet(cultureInfo);
        if (resourceStringSet == null)
        {
            return null;
        }
        return resourceStringSet.GetValue(name);
    }

    #region non-public methods

    internal StringResourceTable GetResourceSet(CultureInfo culture)
    {
        StringResourceTable resourceStringSet = null;
        string cultureName = assembly.FullName + "|" + baseName + "|" + containerFolder + "|" + culture.Name;

        object gTabLockObj = cultureLookupLock;
        Monitor.Enter(gTabLockObj);
        bool containsKey;
        try
        {
            containsKey = GetGroupTable().ContainsKey(cultureName);
        }
        finally
        {
            Monitor.Exit(gTabLockObj);
        }
        if (containsKey)
        {
            gTabLockObj = cultureLookupLock;
            Monitor.Enter(gTabLockObj);
            try
            {
                resourceStringSet = GetGroupTable()[cultureName];
            }
            finally
            {
                Monitor.Exit(gTabLockObj);
            }
        }
        else
        {
            if (containerFolder != null)
            {
                resourceStringSet = LoadFromExternal(culture);
            }
            if (resourceStringSet == null)
            {
                resourceStringSet = LoadFromNeutral(culture);
            }

            if (resourceStringSet != null)
            {
                gTabLockObj = cultureLookupLock;
                Monitor.Enter(gTabLockObj);
                try
                {
                    GetGroupTable()[cultureName] = resourceStringSet;
                }
                finally
                {
                    Monitor.Exit(gTabLockObj);
                }
            }
        }
        return resourceStringSet;
    }

    protected string GetResourcePath(CultureInfo culture)
    {
        string fileName = string.Format("{0}.resources", culture.Name);
        return Path.Combine(containerFolder, fileName);
    }

    protected string GetManifestName(CultureInfo culture)
    {
        return string.Format("{0}.{1}.resources", baseName, culture.Name);
    }

    private StringResourceTable LoadFromExternal(CultureInfo culture)
    {
        string filePosition = GetResourcePath(culture);
        if (File.Exists(filePosition))
        {
            using (FileStream resStream = new FileStream(filePosition, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return new StringResourceTable(resStream);
            }
        }
        return null;
    }

    private StringResourceTable LoadFromNeutral(CultureInfo culture)
    {
        string resName = GetManifestName(culture);
        using (Stream resStream = assembly.GetManifestResourceStream(resName))
        {
            if (resStream == null)
            {
                return null;
            }
            return new StringResourceTable(resStream);
        }
    }
    #endregion
}
