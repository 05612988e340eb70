/*
 * Resolves a key in a context to a string and values, and matches values against node state.
 */
using System;

internal interface IKeyResolver
{
    Tuple<string, IStringCollection> ResolveEntry(string key, IQueryContext context);
    bool IsMatch(IStringCollection values, INodeState state);
}
