/*
 * Resolves attribute holders for a type and parameter through the injected binder, and keeps only
 * those whose IsEnabled returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class FilteredCandidateResolver : ResolverBase3
{
    private readonly IBinder _binder;

    /// <summary>
    /// A null binder throws here, so ResolveCandidates needs no check of its own.
    /// </summary>
    public FilteredCandidateResolver(IBinder binder)
    {
        if (binder != null)
        {
            _binder = binder;
            return;
        }
        else
        {
            throw new ArgumentNullException(StringTable5.Lookup(-843745225));
        }
    }
    public override IEnumerable<IAttributeHolder> ResolveCandidates(Type type, object paramType)
    {
        return _binder.BindAll(type, paramType).Where(a => a.IsEnabled());
    }
}
