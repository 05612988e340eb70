/*
 * String-keyed cache of objects: Set stores a value, TryGetValue reads one back, and GetKeys lists
 * the keys that pass a filter.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Caching
{
    public interface ICache
    {
        void Set(string key, object value);
        bool TryGetValue(string key, out object value);
        IEnumerable<string> GetKeys(string filter);
    }
}
