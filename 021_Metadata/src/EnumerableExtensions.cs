/*
 * Small LINQ-style helpers over IEnumerable<T> that build the library's ReadOnlyList, copy to
 * arrays, or enumerate lazily; none keep state between calls.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Metadata.Common;

internal static class EnumerableExtensions 
{
    /// <summary>
    /// Keeps only items whose runtime type is TResult; null items fail the is test and are skipped.
    /// </summary>
    internal static GalnoRas.Metadata.Common.IReadOnlyList<TResult> OfType<T, TResult>(IEnumerable<T> source) where TResult : T
    {
        T item;
        var list = new ReadOnlyList<TResult>();
        foreach (var seg in source)
        {
            item = seg;
            if (!(item is TResult))
            {
                continue;
            }

            list.AddItem((TResult)item);
        }

        return list;
    }

    internal static GalnoRas.Metadata.Common.IReadOnlyList<T> ToReadOnlyList<T>(IEnumerable<T> source)
    {
        ReadOnlyList<T> list = new ReadOnlyList<T>(source);
        return list;
    }

    internal static T[] ToArrayCopy<T>(IEnumerable<T> source)
    {
        List<T> list = new List<T>(source);
        T[] items = list.ToArray();
        return items;
    }

    internal static IEnumerable<T> EmptyEnumerable<T>()
    {
        yield break;
    }

    /// <summary>
    /// Walks the whole sequence keeping the last item; a null or empty source gives default(T).
    /// </summary>
    internal static T LastOrDefault<T>(IEnumerable<T> source)
    {
        T result = default(T);
        if (source != null)
        {
            foreach (var item in source)
            {
                result = item;
            }
        }

        return result;
    }

    /// <summary>
    /// Lazy: source is only enumerated when the result is, and value is yielded after all of its
    /// items.
    /// </summary>
    internal static IEnumerable<T> Append<T>(IEnumerable<T> source, T value)
    {
        foreach (var item in source)
        {
            yield return item;
        }

        yield return value;
    }
}
