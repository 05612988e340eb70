/*
 * Maps RenderSettings to WeakObjectCache instances alongside a lock object; the map stays null
 * after construction.
 */
using System.Collections.Generic;

internal sealed class ResourceRegistry
{
    object syncRoot = new object();
    Dictionary<RenderSettings, WeakObjectCache> caches;

    public ResourceRegistry()
    {
    }
}
