/*
 * Resolves a string-to-string dictionary of values into a single ResolvedItem.
 */
using System.Collections.Generic;

internal interface IDictionaryResolver
{
    ResolvedItem Resolve(Dictionary<string, string> values);
}
