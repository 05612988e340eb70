/*
 * In-process ICache that keeps a private MemoryStream copy per key in a dictionary, so later
 * changes to the caller's stream do not reach the cache. TryGetValue hands back the stored
 * instance itself, and GetKeys matches only a key equal to the filter.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Caching
{
    public sealed class MemoryCache : ICache
    {
        private readonly Dictionary<string, object> entries =
            new Dictionary<string, object>();

        public void Set(string key, object value)
        {
            // Returning before the removal keeps any existing entry when null is given.
            if (value == null)
            {
                return;
            }

            if (entries.ContainsKey(key))
            {
                entries.Remove(key);
            }

            var bytes = ((System.IO.MemoryStream)value).ToArray();
            var ms = new System.IO.MemoryStream();
            // After Write the copy is positioned at its end, and that same instance is what
            // TryGetValue returns.
            ms.Write(bytes, 0, bytes.Length);
            entries.Add(key, ms);
        }

        public bool TryGetValue(string key, out object value)
        {
            return entries.TryGetValue(key, out value);
        }

        public IEnumerable<string> GetKeys(string filter)
        {
            // Plain equality rather than a pattern, so the result holds at most one key.
            return entries.Select(k => k.Key).Where(k => k.Equals(filter));
        }
    }
}
