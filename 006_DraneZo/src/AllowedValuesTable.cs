/*
 * Keeps a table from looked-up string keys to the scope kinds permitted for each. The static
 * constructor registers one key, allowed only for Function. IsAllowed returns false for any
 * unregistered key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class AllowedValuesTable
{
    private static readonly Dictionary<string, ScopeKind2[]> allowedValues;

    static AllowedValuesTable()
    {
        allowedValues = new Dictionary<string, ScopeKind2[]>();
        allowedValues.Add(StringTable5.Lookup(-845110601), new ScopeKind2[] { ScopeKind2.Function });
    }

    public static bool IsAllowed(string a, ScopeKind2 b)
    {
        if (allowedValues.TryGetValue(a, out ScopeKind2[] c))
        {
            return c.Contains(b);
        }

        return false;
    }
}
