using System;
using Aspose.Cells.Internal.Rendering.TrueType;

namespace Aspose.Cells;

/// <summary>
/// Provides per-thread access to individual font configurations.
/// </summary>
internal class FontConfigsHelper
{
    /// <summary>
    /// Each thread sees its own value. A thread that never called SetIndividualFontConfigs reads
    /// null.
    /// </summary>
    [ThreadStatic] private static IndividualFontConfigs individualFontConfigs;

    private static readonly object syncO1 = new();

    /// <summary>
    /// Sets the individual font configs.
    /// </summary>
    /// <param name="configs">The individual font configs.</param>
    public static void SetIndividualFontConfigs(IndividualFontConfigs configs) => individualFontConfigs = configs;

    /// <summary>
    /// Gets the current individual font configs.
    /// </summary>
    public static IndividualFontConfigs GetIndividualFontConfigs()
    {
        return individualFontConfigs;
    }

    /// <summary>
    /// Gets the current font cache.
    /// </summary>
    public static FontCacheBase GetFontCache()
    {
        // This falls back to the global cache when this thread has no configs, or its configs
        // carry no cache.
        if (GetIndividualFontConfigs() == null || GetIndividualFontConfigs().FontCache == null)
            return GlobalFontCache.Instance;
        return GetIndividualFontConfigs().FontCache;
    }
}
