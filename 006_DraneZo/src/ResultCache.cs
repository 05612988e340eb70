/*
 * Memoizes Resolver.Resolve results for each font family and request context pair, and returns the
 * stored filter on repeat calls until Dispose empties the cache.
 */
using System;
using System.Collections.Generic;

internal sealed class ResultCache : ISessionProvider, IDisposable
{
    private Dictionary<KeyValuePair<IFontFamily, RequestContext>, IPathFilter> cache = new Dictionary<KeyValuePair<IFontFamily, RequestContext>, IPathFilter>();

    public ResultCache()
    {
    }

    public void Dispose()
    {
        cache.Clear();
        cache = null;
    }

    public IPathFilter OpenSession(IFontFamily fontFamily, RequestContext context)
    {
        KeyValuePair<IFontFamily, RequestContext> key = new KeyValuePair<IFontFamily, RequestContext>(fontFamily, context);
        // Lookup uses KeyValuePair's default equality over both members.
        if (cache.ContainsKey(key))
        {
            return cache[key];
        }

        IPathFilter filter = Resolver.Resolve(fontFamily, context);
        // Null results are not stored, so a later call with the same pair resolves again.
        if (filter != null)
        {
            cache[key] = filter;
        }

        return filter;
    }
}
