/*
 * Hands out one shared Descriptor per SpacingSettings key and creates it on the first request. The
 * dictionary is created lazily, and every lookup and insert runs under one lock. Concurrent
 * callers passing equal settings therefore get the same instance, with equality defined by
 * SpacingSettings itself.
 */
using System.Collections.Generic;

/// <summary>
/// Caches one descriptor per spacing settings instance.
/// </summary>
internal sealed class PaddingScheme
{
    private object syncRoot = new object();
    private Dictionary<SpacingSettings, Descriptor> descriptors;

    public PaddingScheme()
    {
    }

    internal Descriptor GetDescriptor(SpacingSettings settings)
    {
        if (settings == null)
        {
            throw new System.ArgumentNullException();
        }

        lock (syncRoot)
        {
            if (descriptors == null)
            {
                descriptors = new Dictionary<SpacingSettings, Descriptor>();
            }

            Descriptor result;
            if (!descriptors.TryGetValue(settings, out result))
            {
                result = new Descriptor(settings);
                descriptors[settings] = result;
            }
            return result;
        }
    }
}
