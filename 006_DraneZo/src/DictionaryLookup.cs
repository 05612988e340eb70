/*
 * Returns a dictionary's value for a key only when the key is present, the value is non-null and
 * it has the requested type; every other case returns the caller's fallback.
 */
using System.Collections.Generic;

#pragma warning disable CS1591
internal static class DictionaryLookup
{
    public static TResult GetValueOrFallback<TKey, TValue, TResult>(Dictionary<TKey, TValue> dictionary, TKey key, TResult fallback) where TResult : TValue
    {
        if (!dictionary.ContainsKey(key))
        {
            return fallback;
        }

        TValue? val = dictionary[key];
        if (val == null)
        {
            return fallback;
        }

        // A stored value of another runtime type yields the fallback instead of a cast exception.
        if (val is TResult)
        {
            return (TResult)val!;
        }

        return fallback;
    }
}
