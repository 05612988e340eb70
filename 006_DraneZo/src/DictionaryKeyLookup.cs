/*
 * Finds a key by scanning a dictionary's entries in enumeration order and returning the first
 * whose value Equals the given one, else default(TKey).
 */
using System.Collections.Generic;
internal sealed class DictionaryKeyLookup : iyp<GlyphOptions>
{
    private static TKey FindKeyByValue<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TValue value)
    {
        foreach (KeyValuePair<TKey, TValue> pair in dictionary)
        {
            if (pair.Value.Equals(value))
            {
                return pair.Key;
            }
        }
        return default(TKey);
    }
}
