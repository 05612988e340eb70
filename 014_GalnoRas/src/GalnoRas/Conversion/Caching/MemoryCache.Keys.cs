/*
 * Lazily yields each stored key that exactly equals the filter, using ordinal string equality
 * rather than any pattern match.
 */
namespace GalnoRas.Conversion.Caching;

using System.Collections.Generic;

public sealed partial class MemoryCache : ICache
{
    public IEnumerable<string> GetKeys(string filter)
    {
        foreach (var key in this._dictionary.Keys)
        {
            if (key == filter)
            {
                yield return key;
            }
        }
    }
}
