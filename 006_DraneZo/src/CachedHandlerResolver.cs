/*
 * Wraps a service locator so that the attribute metadata for each type is resolved once, turned
 * into a list, and reused for later handler lookups.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

internal sealed class CachedHandlerResolver : HandlerResolver {
    private readonly IServiceLocator2 _attributedMetadataProvider;
    private readonly ConcurrentDictionary<Type, List<IAttributeInfo>> _cachedMetadata = new ConcurrentDictionary<Type, List<IAttributeInfo>>();

    public CachedHandlerResolver(IServiceLocator2 attributedMetadataProvider) {
        if (attributedMetadataProvider == null) {
            throw new ArgumentNullException("attributedMetadataProvider");
        }

        _attributedMetadataProvider = attributedMetadataProvider;
    }

    public override IEnumerable<IAttributeInfo> ResolveHandlers(Type type, object state) {
        // The state given on the first lookup for a type decides the cached list, and later calls
        // with other state get that same list. Concurrent first calls may run the factory more
        // than once, but only one list is kept.
        return _cachedMetadata.GetOrAdd(type, t => _attributedMetadataProvider.ResolveAll(t, state).ToList());
    }
}
