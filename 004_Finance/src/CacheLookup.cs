/// <summary>
/// Checks two formatter caches for a key. A hit in the first returns its state. A hit in the second
/// returns its result unless ewy on its stored date is negative. A miss returns null.
/// </summary>
internal sealed class CacheLookup
{
    internal static CacheEntry2 TryGetCached(string curConfig, RenderSettings options)
        {
            NumberParser cache = options.GetFormatter().nge();
            object val = cache.GetValue(curConfig);
            if (val != null)
                return cache.GetState();

            PatternDateParser root = options.GetFormatter().ngf();
            val = root.GetValue(curConfig);
            if (val != null)
            {
                if (DateConverter.ewy(((System.DateTime)val), options.GetCaching()) < 0.0d)
                return null;

                return root.GetResult();
            }
            return null;
        }
}
