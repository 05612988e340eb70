/*
 * Creates a scope through DisposableFactory6.Create, passing the level paired with an empty
 * string.
 */
using System;
using System.Collections.Generic;

internal static class ScopeHelpers
{
    internal static class ScopeFactory
    {
        public static IDisposable CreateScope(List<ValueHolder15> values, Document8 document, int level)
        {
            return DisposableFactory6.Create(values, document, new Tuple<int, string>(level, string.Empty));
        }
    }
}
