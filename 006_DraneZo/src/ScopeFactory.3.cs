/*
 * Gets a delegate from GenericFactory's fipd<int>() and calls it with the spec and the owner list,
 * returning the IDisposable it produces.
 */
using System;
using System.Collections.Generic;

internal static class ScopeFactory
{
    public static IDisposable BeginScope(ElementSpec spec, List<Tuple<string, ScopeOwner, string>> owners)
    {
        Func<ElementSpec, List<Tuple<string, ScopeOwner, string>>, IDisposable> factory =
            GenericFactory<Func<ElementSpec, List<Tuple<string, ScopeOwner, string>>, IDisposable>>.fipd<int>();
        return factory(spec, owners);
    }
}
