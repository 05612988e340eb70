/*
 * Small helpers over StringBuilder, List<T> and arrays. The list and array helpers throw
 * ArgumentNullException on a null source rather than returning false or a default value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
internal static partial class SequenceHelpers
{
    internal static StringBuilder AppendFrom(StringBuilder sb, string input, int startIndex)
    {
        // Appends the tail of input from startIndex onward. For example, "abcdef" with a
        // startIndex of 2 appends "cdef", and a startIndex equal to the length appends nothing.
        return sb.Append(input, startIndex, input.Length - startIndex);
    }

    internal static bool HasItems<T>(List<T> source)
    {
        if (source == null)
        {
            throw new ArgumentNullException();
        }

        return source.Count != 0;
    }

    internal static bool HasElements<T>(T[] source)
    {
        if (source == null)
        {
            throw new ArgumentNullException();
        }

        return source.Length != 0;
    }

    internal static T FirstItemOrDefault<T>(List<T> source)
    {
        if (source == null)
        {
            throw new ArgumentNullException();
        }

        if (source.Count > 0)
        {
            return source[0];
        }

        // An empty list yields default(T), which is null for reference types and 0 for int. That
        // value looks the same as a first element that is itself null or 0.
        return default(T);
    }

    internal static T FirstElementOrDefault<T>(T[] source)
    {
        if (source == null)
        {
            throw new ArgumentNullException();
        }

        if (source.Length != 0)
        {
            return source[0];
        }

        return default(T);
    }
}
