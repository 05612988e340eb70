/*
 * Small static helpers for strings and arrays: appending the tail of a string from a given index,
 * and null-checked tests for whether an array has elements and what its first element is.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal static class ArrayHelper
{
    internal static StringBuilder AppendTail(StringBuilder builder, string text, int startIndex)
    {
        // Appends from startIndex to the end of text; a startIndex equal to text.Length appends
        // nothing.
        return builder.Append(text, startIndex, text.Length - startIndex);
    }

    internal static bool HasElements<T>(T[] array)
    {
        if (array == null)
        {
            throw new ArgumentNullException();
        }

        return array.Length != 0;
    }

    internal static T FirstOrDefaultElement<T>(T[] array)
    {
        if (array == null)
        {
            throw new ArgumentNullException();
        }

        if (array.Length == 0)
        {
            // An empty array yields default(T), so for reference types null cannot be told apart
            // from a stored null first element.
            return default(T);
        }

        return array[0];
    }
}
