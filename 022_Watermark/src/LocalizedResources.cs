/*
 * Localizer configured with a resource base name and an assembly, plus an optional resource name
 * and culture. All instances share one static string-keyed cache of ji values, guarded by two lock
 * objects.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

internal sealed partial class LocalizedResources : ILocalizer
{
    private readonly string baseName;
    private readonly Assembly assembly;
    private readonly string resourceName;
    private readonly CultureInfo culture;
    /// <summary>
    /// The field is volatile so that a thread reading the cache reference without a lock still sees
    /// the most recently assigned dictionary.
    /// </summary>
    private static volatile Dictionary<string, ji> cache;
    private static readonly object cacheLock;
    private static readonly object loadLock;

    static LocalizedResources()
    {
        cacheLock = new object();
        loadLock = new object();
    }

    /// <summary>
    /// As a field initializer, this runs before either constructor body for every instance. The
    /// two-argument constructor leaves resourceName and culture null.
    /// </summary>
    private readonly CultureInfo fallbackCulture = CultureInfo.GetCultureInfo(StringLookup.aix(1145195076));

    public LocalizedResources(string baseName, Assembly assembly)
    {
        this.baseName = baseName;
        this.assembly = assembly;
    }

    public LocalizedResources(string baseName, Assembly assembly, string resourceName, CultureInfo culture) : this(baseName, assembly)
    {
        this.resourceName = resourceName;
        this.culture = culture;
    }
}
