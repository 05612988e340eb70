/*
 * Static helpers for appending the rest of a string and for testing or taking the first element of
 * a list or array. They are plain static methods, not extension methods, and each rejects a null
 * collection with ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class CollectionExtensions3
{
    internal static StringBuilder AppendFrom(StringBuilder builder, string text, int startIndex)
    {
        // A null text throws NullReferenceException at text.Length, and a startIndex outside
        // 0..Length makes Append throw ArgumentOutOfRangeException.
        return builder.Append(text, startIndex, text.Length - startIndex);
    }

    internal static bool HasItems<T>(List<T> list)
    {
        if (list == null)
        {
            throw new ArgumentNullException();
        }
        return list.Count != 0;
    }

    internal static bool HasElements<T>(T[] array)
    {
        if (array == null)
        {
            throw new ArgumentNullException();
        }
        return array.Length != 0;
    }

    internal static T FirstOrDefault<T>(List<T> list)
    {
        if (list == null)
        {
            throw new ArgumentNullException();
        }
        if (list.Count > 0)
        {
            return list[0];
        }
        // An empty list gives default(T), which looks the same as a stored default such as 0 or
        // null.
        return default(T);
    }

    internal static T FirstElementOrDefault<T>(T[] array)
    {
        if (array == null)
        {
            throw new ArgumentNullException();
        }
        if (array.Length != 0)
        {
            return array[0];
        }
        return default(T);
    }
}
