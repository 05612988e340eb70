using System;
using System.Collections.Generic;

/// <summary>
/// Caches results per render settings.
/// </summary>
internal sealed class ResultCache2
{
    /// <summary>
    /// Created on first use inside the lock.
    /// </summary>
    private Dictionary<RenderSettings, ResultCache> results = null;
    private object lockObject = new object();

    /// <summary>
    /// Gets the cached result or adds a new one.
    /// </summary>
    internal ResultCache GetOrAddResult(RenderSettings settings)
    {
        if (settings == null)
        {
            // A null key is rejected before the dictionary lookup, which would also reject it.
            throw new ArgumentNullException();
        }

        // The lock makes creating the dictionary and checking then adding one step, so each
        // setting maps to a single cache.
        lock (lockObject)
        {
            if (this.results == null)
            {
                this.results = new Dictionary<RenderSettings, ResultCache>();
            }
            ResultCache result;
            if (!this.results.TryGetValue(settings, out result))
            {
                result = new ResultCache(settings);
                this.results[settings] = result;
            }
            return result;
        }
    }
}
