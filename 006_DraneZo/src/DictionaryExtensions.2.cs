#pragma warning disable 1591

using System.Collections.Generic;

/// <summary>
/// A helper class to provide helper methods for <see cref="Dictionary{TKey, TValue}"/>.
/// </summary>
internal static class DictionaryExtensions
{
    public static TResult GetValueOrDefault<TKey, TValue, TResult>(Dictionary<TKey, TValue> src, TKey key, TResult defaultValue)
        where TResult : TValue
    {
        return src.ContainsKey(key) && src[key] is TResult ? (TResult)src[key] : defaultValue;
    }
}
