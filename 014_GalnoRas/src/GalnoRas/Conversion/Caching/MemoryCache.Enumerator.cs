/*
 * Yields each cache entry key equal to the given name; string == compares ordinally, so a key that
 * differs only in case is not yielded.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Caching
{
    public sealed partial class MemoryCache : ICache
    {
        public IEnumerable<string> GetEnumerator(string userDataBaseName)
        {
            foreach (var key in entries.Keys)
            {
                if (key == userDataBaseName)
                {
                    yield return key;
                }
            }
        }
    }
}
