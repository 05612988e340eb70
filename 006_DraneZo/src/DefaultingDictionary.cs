/*
 * Dictionary whose indexer returns the default of TValue, such as null or zero, for a missing key
 * instead of throwing; setting still adds or overwrites.
 */
using System.Collections.Generic;

internal sealed class DefaultingDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{

    [System.Runtime.CompilerServices.IndexerName("ValueOrDefault")]
    public new TValue this[TKey key]
    {
        get
        {
            TValue value;
            base.TryGetValue(key, out value);
            return value;
        }
        set
        {
            base[key] = value;
        }
    }
}
