using System.Collections.Generic;

namespace GalnoRas.Conversion.Caching
{
    /// <summary>
    /// Cache that keeps its entries in memory
    /// </summary>
    public sealed partial class MemoryCache : ICache
    {
        internal IEnumerable<string> GetGuids(string ticket)
        {
            // Yields each stored key equal to the ticket, or nothing when none match.
            foreach (var entry in entities.Keys)
                if (entry == ticket)
                    yield return entry;
        }
    }
}
